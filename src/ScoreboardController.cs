/*
 * Shows a Rive scoreboard with a points total and a quantity, then moves on to the evening scene
 * when Continue is clicked. When the widget reports Loaded, the handler caches the Quantity,
 * Points and IsOpen properties, binds the ContinueBtn trigger and hides the canvas. Open writes
 * both numbers before it raises IsOpen, so the panel opens already showing them.
 */
using DG.Tweening;
using Rive;
using Rive.Components;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class ScoreboardController : MonoBehaviour
{
    public RiveWidget riveWidget;
    ViewModelInstanceNumberProperty quantity;
    ViewModelInstanceNumberProperty points;
    ViewModelInstanceBooleanProperty isOpen;
    public ChangeScene sceneChanger;
    Canvas canvas;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }

    void OnEnable()
    {
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }

    private void HandleWidgetStatusChanged()
    {
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var artboard = riveWidget.StateMachine.ViewModelInstance;

            quantity = artboard.GetNumberProperty("Quantity");
            points = artboard.GetNumberProperty("Points");
            isOpen = artboard.GetBooleanProperty("IsOpen");

            artboard.GetViewModelInstanceProperty("ContinueBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += Continue;

            canvas.enabled = false;
        }
    }

    /// <summary>
    /// Both arguments default to 0, and each int goes into a Rive number property: Open(120, 4)
    /// shows 120 points and a quantity of 4.
    /// </summary>
    public void Open(int points = 0, int quantity = 0)
    {
        this.points.Value = points;
        this.quantity.Value = quantity;
        isOpen.Value = true;
        canvas.enabled = true;
    }

    private void Close()
    {
        isOpen.Value = false;
        canvas.enabled = false;
    }

    private void Continue()
    {
        // Close runs first, so the panel is reset and hidden before sceneChanger.GoToEvening takes
        // over.
        Close();
        Debug.Log("Continue");
        sceneChanger.GoToEvening();
    }
}
