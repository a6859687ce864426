/*
 * Shows a Rive game-over panel when the player is defeated, and sends its two buttons to scene
 * loads. When the widget reports Loaded, the handler binds the ExitBtn and ContinueBtn click
 * triggers, caches the IsOpen boolean and hides the canvas. Open and Close then keep that boolean
 * and the canvas visibility in step.
 */
using DG.Tweening;
using Rive;
using Rive.Components;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class GameOverController : MonoBehaviour
{
    public RiveWidget riveWidget;
    ViewModelInstanceBooleanProperty isOpen;
    Canvas canvas;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }

    void OnEnable()
    {
        // Subscribing here and removing in OnDisable stops the static event from calling a
        // disabled or destroyed controller.
        GameplayEvents.onPlayerDefeated += Open;
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        GameplayEvents.onPlayerDefeated -= Open;
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }


    private void HandleWidgetStatusChanged()
    {
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var artboard = riveWidget.StateMachine.ViewModelInstance;

            artboard.GetViewModelInstanceProperty("ExitBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnBackToMenu;
            artboard.GetViewModelInstanceProperty("ContinueBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnTryAgain;

            // Open and Close write this cached property, so they depend on the Loaded status
            // having arrived first.
            isOpen = artboard.GetBooleanProperty("IsOpen");
            canvas.enabled = false;
        }
    }

    public void Open()
    {
        isOpen.Value = true;
        canvas.enabled = true;
    }

    public void Close()
    {
        isOpen.Value = false;
        canvas.enabled = false;
    }

    /// <summary>
    /// Hides the panel, then loads the scene at build index 1; OnBackToMenu does the same with
    /// index 0.
    /// </summary>
    private void OnTryAgain()
    {
        Close();
        Debug.Log("TryAgain");
        SceneManager.LoadScene(1);
    }

    private void OnBackToMenu()
    {
        Close();
        Debug.Log("BackToMenu");

        SceneManager.LoadScene(0);
    }
}
