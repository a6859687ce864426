/*
 * Shows a Rive pop-up of up to five ingredient buttons for whichever cook is selected. On load it
 * wraps each Btn view model in a BtnFood, whose click reports the ingredient it currently holds
 * through onSelectIngredient. When GameplayEvents raises a cook selection, the window moves to
 * that cook's anchor and sets its mirrored layout from its local x side. It then refills the
 * buttons from the cook's ingredient list and opens. The selected cook is kept in a static field
 * shared by every instance.
 */
using System.Collections.Generic;
using Rive;
using Rive.Components;
using UnityEngine;

/// <summary>
/// Wraps one button view model, keeping its label, colour and current ingredient in step and
/// forwarding clicks.
/// </summary>
class BtnFood
{
    public ViewModelInstance btn;
    public IngredientSO ingredient;
    public BtnFood(ViewModelInstance btn, System.Action<IngredientSO> onClick)
    {
        this.btn = btn;
        ViewModelInstanceTriggerProperty btnTrigger = btn.GetTriggerProperty("OnClick");
        btnColor = btn.GetColorProperty("Color");
        // The lambda reads the ingredient field when the click happens, so a click reports
        // whatever was last set, or null after RemoveIngredient.
        btnTrigger.OnTriggered += () => onClick(ingredient);
    }
    ViewModelInstanceColorProperty btnColor;
    public void SetIngredient(IngredientSO ingredient)
    {
        this.ingredient = ingredient;
        btn.GetStringProperty("Text").Value = ingredient.Name;
        btnColor.Value = ingredient.Color;
    }
    public void RemoveIngredient()
    {
        ingredient = null;
        // Only the label is cleared; the colour keeps the last ingredient's value.
        btn.GetStringProperty("Text").Value = "";
    }
}

public class FoodSelectorController : MonoBehaviour
{
    public RiveWidget riveWidget;
    public List<IngredientSO> ingredients = new List<IngredientSO>();
    /// <summary>
    /// Pushed to the Mirror property only when the widget loads; OnCookSelected later updates this
    /// field from the world x side, while SetPosition writes the property directly.
    /// </summary>
    public bool mirror = false;
    ViewModelInstanceBooleanProperty mirrored;
    ViewModelInstanceBooleanProperty open;
    /// <summary>
    /// Static, so all selectors share the last selected cook; SetPosition reads it, so it must be
    /// assigned before SetPosition runs.
    /// </summary>
    public static Cook currentCook;
    public System.Action<IngredientSO> onSelectIngredient;
    public void ToggleOpen()
    {
        // open is null until the widget has loaded, so this relies on loading having finished.
        open.Value = !open.Value;
    }
    void OnEnable()
    {
        GameplayEvents.OnCookSelected += OnCookSelected;
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        GameplayEvents.OnCookSelected -= OnCookSelected;
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }

    BtnFood btn1;
    BtnFood btn2;
    BtnFood btn3;
    BtnFood btn4;
    BtnFood btn5;
    void HandleWidgetStatusChanged()
    {
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var viewModelInstance = riveWidget.StateMachine.ViewModelInstance;
            mirrored = viewModelInstance.GetBooleanProperty("Mirror");
            // Only a true setting is pushed; when false, the view model keeps its own default.
            if (mirror)
            {
                mirrored.Value = mirror;
            }
            // onSelectIngredient is read here as its current delegate value, so handlers added to
            // it after load do not reach these buttons.
            btn1 = new BtnFood(viewModelInstance.GetViewModelInstanceProperty("Btn1"), onSelectIngredient);
            btn1.btn.GetStringProperty("Text").Value = "";
            btn2 = new BtnFood(viewModelInstance.GetViewModelInstanceProperty("Btn2"), onSelectIngredient);
            btn2.btn.GetStringProperty("Text").Value = "";
            btn3 = new BtnFood(viewModelInstance.GetViewModelInstanceProperty("Btn3"), onSelectIngredient);
            btn3.btn.GetStringProperty("Text").Value = "";
            btn4 = new BtnFood(viewModelInstance.GetViewModelInstanceProperty("Btn4"), onSelectIngredient);
            btn4.btn.GetStringProperty("Text").Value = "";
            btn5 = new BtnFood(viewModelInstance.GetViewModelInstanceProperty("Btn5"), onSelectIngredient);
            btn5.btn.GetStringProperty("Text").Value = "";

            // Fills the buttons from the inspector's ingredient list before any cook is selected.
            SetButtons();

            open = viewModelInstance.GetBooleanProperty("Open");
        }
    }

    /// <summary>
    /// Fills buttons symmetrically around the middle (Btn3): one ingredient goes centre, two go to
    /// Btn2 and Btn4, four skip the centre. All five are emptied first, so buttons not listed hold
    /// nothing; at most five are shown.
    /// </summary>
    void SetButtons()
    {
        Debug.Log(ingredients.Count);
        btn1.RemoveIngredient();
        btn2.RemoveIngredient();
        btn3.RemoveIngredient();
        btn4.RemoveIngredient();
        btn5.RemoveIngredient();
        if (ingredients.Count == 0)
        {
            return;
        }

        if (ingredients.Count == 1)
        {
            btn3.SetIngredient(ingredients[0]);
            return;
        }

        if (ingredients.Count == 2)
        {
            btn2.SetIngredient(ingredients[0]);
            btn4.SetIngredient(ingredients[1]);
            return;
        }

        if (ingredients.Count == 3)
        {
            // With three, the first goes to the centre and the other two flank it: A, B, C shows
            // as B, A, C across Btn2 to Btn4.
            btn3.SetIngredient(ingredients[0]);
            btn2.SetIngredient(ingredients[1]);
            btn4.SetIngredient(ingredients[2]);
            return;
        }

        if (ingredients.Count == 4)
        {
            btn1.SetIngredient(ingredients[0]);
            btn2.SetIngredient(ingredients[1]);
            btn4.SetIngredient(ingredients[2]);
            btn5.SetIngredient(ingredients[3]);
            return;
        }
        // Five or more fill the buttons left to right in list order.
        btn1.SetIngredient(ingredients[0]);
        btn2.SetIngredient(ingredients[1]);
        btn3.SetIngredient(ingredients[2]);
        btn4.SetIngredient(ingredients[3]);
        btn5.SetIngredient(ingredients[4]);
    }

    void OnCookSelected(Cook cook)
    {
        currentCook = cook;
        // Position is set before the list is refilled; SetPosition uses currentCook, which the
        // line above has just set.
        SetPosition();
        ingredients = cook.GetIngredients();

        SetButtons();
        if (transform.position.x < 0)
        {
            mirror = true;
        }
        else
        {
            mirror = false;
        }

        open.Value = true;
    }

    void SetPosition()
    {
        var pos = currentCook.cookIngredientsWindowAnchor.position;
        transform.position = pos;
        // Mirrored when, after the move to the anchor, the window sits to the right of its
        // parent's origin in local space.
        mirrored.Value = transform.localPosition.x > 0;

    }
}
