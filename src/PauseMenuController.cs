/*
 * Runs a Rive pause menu with a settings sub-screen, toggled by Escape, and pauses the game by
 * setting Time.timeScale to 0 and back to 1. When the widget reports Loaded, the handler caches
 * the PauseScreen and SettingsScreen view models and their IsOpen booleans, and binds each button
 * trigger. Open, OnResumeGame and the settings handlers then only flip those booleans and the
 * pause state. While the game is frozen, Update advances the state machine itself with unscaled
 * time so the menu keeps animating. On resume the canvas stays visible for one real-time second
 * before a coroutine hides it.
 */
using System.Collections;
using Rive.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenuController : MonoBehaviour
{
    public RiveWidget riveWidget;
    Rive.ViewModelInstance pauseScreen;
    Rive.ViewModelInstance settingsScreen;
    Rive.ViewModelInstanceBooleanProperty pauseScreenIsOpen;
    Rive.ViewModelInstanceBooleanProperty settingsScreenIsOpen;
    /// <summary>
    /// Decides what Escape does: only Open sets it true, and only OnResumeGame clears it.
    /// </summary>
    bool isPaused = false;
    Canvas canvas;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                OnResumeGame();
            }
            else
            {
                Open();
            }
        }

        if (riveWidget != null )
        {
            // The manual advance runs only while paused and loaded; unscaled delta time keeps
            // moving when scaled time stands still at 0.
            if (Time.timeScale == 0 && riveWidget.Status == WidgetStatus.Loaded)
            {
                riveWidget.StateMachine.Advance(Time.unscaledDeltaTime);
            }
        }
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
            pauseScreen = artboard.GetViewModelInstanceProperty("PauseScreen");
            pauseScreenIsOpen = pauseScreen.GetBooleanProperty("IsOpen");
            pauseScreen
                .GetViewModelInstanceProperty("SettingsBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnOpenSettings;
            pauseScreen
                .GetViewModelInstanceProperty("ExitBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnBackToMenu;
            pauseScreen
                .GetViewModelInstanceProperty("ResumeBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnResumeGame;

            settingsScreen = artboard.GetViewModelInstanceProperty("SettingsScreen");
            settingsScreenIsOpen = settingsScreen.GetBooleanProperty("IsOpen");

            settingsScreen
                .GetViewModelInstanceProperty("ExitBtn")
                .GetTriggerProperty("OnClick")
                .OnTriggered += OnCloseSettings;

            // The canvas stays hidden until Open is first called.
            canvas.enabled = false;
        }
    }

    public void Open()
    {
        if (pauseScreenIsOpen.Value == false)
        {
            pauseScreenIsOpen.Value = true;
        }
        isPaused = true;
        Time.timeScale = 0;
        // A resume in the last second has the canvas hidden soon; that must not hide this pause.
        StopAllCoroutines();
        canvas.enabled = true;
    }

    private void OnOpenSettings()
    {
        // Swaps which screen is shown; OnCloseSettings reverses both flags.
        pauseScreenIsOpen.Value = false;
        settingsScreenIsOpen.Value = true;
    }

    private void OnBackToMenu()
    {
        Debug.Log("OnBackToMenu");
        SceneManager.LoadScene(0);
        // The CalendarController instance is destroyed and its static reference cleared, so the
        // menu scene starts without it.
        Destroy(CalendarController.instance.gameObject);
        CalendarController.instance = null;
    }

    private void OnCloseSettings()
    {
        pauseScreenIsOpen.Value = true;
        settingsScreenIsOpen.Value = false;
    }

    private void OnResumeGame()
    {
        Debug.Log("OnResumeGame");
        pauseScreenIsOpen.Value = false;
        settingsScreenIsOpen.Value = false;
        isPaused = false;
        Time.timeScale = 1;
        // WaitForSecondsRealtime counts real seconds regardless of timeScale, so the canvas is
        // hidden one second after resuming unless Open stops the coroutine first.
        StartCoroutine(SetCanvasDisabledWithDelay(1f));
    }

    private IEnumerator SetCanvasDisabledWithDelay(float timeToWait)
    {
        yield return new WaitForSecondsRealtime(timeToWait);
        canvas.enabled = false;
    }
}
