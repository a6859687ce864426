using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A cook that the player clicks to open the ingredient picker; it prepares the ingredients picked
/// while it is the selected cook, and owns a skill tree whose points are kept on the asset.
/// </summary>
public class Cook : MonoBehaviour, ISkillTreeOwner, IPointerClickHandler
{
    [SerializeField] private List<IngredientSO> ingredients = new List<IngredientSO>();
    [SerializeField] private FoodSelectorController foodSelector;
    public Transform cookIngredientsWindowAnchor;

    [field: SerializeField] public SkillTreeDataSO Data { get; private set; }
    [field: SerializeField] public int Level { get; private set; }
    public int PerkPoints => Data.perkPoints;

    private void Awake()
    {
        // Added before the picker's widget loads, since its buttons capture the handler then.
        foodSelector.onSelectIngredient += PrepareIngredient;
    }

    public List<IngredientSO> GetIngredients()
    {
        return ingredients;
    }

    public void ExpendPerkPoints(int amount)
    {
        Data.perkPoints -= amount;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GameplayEvents.CookSelected(this);
    }

    /// <summary>
    /// Only the selected cook prepares; an empty button reports null and is ignored.
    /// </summary>
    private void PrepareIngredient(IngredientSO ingredient)
    {
        if (FoodSelectorController.currentCook != this || ingredient == null)
        {
            return;
        }

        var timer = new Timer(ingredient.BasePrepTime, () => GameplayEvents.IngredientDone(ingredient, 1));
        timer.SetSpeedModifier(1);
    }
}
