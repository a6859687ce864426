/*
 * Hooks the main menu's play and exit buttons, found inside the MenuScreen view model of a Rive
 * widget, once the widget has loaded. Play loads the scene at build index 1; exit quits the
 * application.
 */
using Rive.Components;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public RiveWidget riveWidget;
    void OnEnable()
    {
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }

    void HandleWidgetStatusChanged()
    {
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var viewModelInstance = riveWidget.StateMachine.ViewModelInstance.GetViewModelInstanceProperty("MenuScreen");
            var play = viewModelInstance.GetViewModelInstanceProperty("PlayBtn");
            var exit = viewModelInstance.GetViewModelInstanceProperty("ExitBtn");
            var playTrigger = play.GetTriggerProperty("OnClick");
            var exitTrigger = exit.GetTriggerProperty("OnClick");
            playTrigger.OnTriggered += OnPlay;
            exitTrigger.OnTriggered += OnExit;
        }
    }

    void OnExit()
    {
        Application.Quit();
    }
    void OnPlay()
    {
        SceneManager.LoadScene(1);
        // Time.timeScale is global and survives scene loads, so it is reset to normal speed for
        // the new scene.
        Time.timeScale = 1;
    }
}
