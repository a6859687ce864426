/*
 * Drives one countdown shown by a Rive widget, then removes itself. On load the view model
 * receives the duration and colour, and the StartTimer trigger is hooked to a coroutine that waits
 * timeInSeconds, raises onTimerEnds and destroys the object. StartTimer can be called before load;
 * the request is remembered and replayed once the trigger exists.
 */
using System.Collections;
using System.Collections.Generic;
using Rive.Components;
using UnityEngine;
using Rive;


public class SingleTimerController : MonoBehaviour
{
    public RiveWidget riveWidget;
    public float timeInSeconds;
    public Color bgColor;
    ViewModelInstanceTriggerProperty startTimer;
    /// <summary>
    /// Records a StartTimer call made before the trigger was bound.
    /// </summary>
    bool alredyTriggered = false;
    bool timerRunning = false;
    public System.Action onTimerEnds;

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
            var viewModelInstance = riveWidget.StateMachine.ViewModelInstance;
            var timerNumber = viewModelInstance.GetNumberProperty("Timer");
            var color = viewModelInstance.GetColorProperty("Color");
            // Duration and colour are read when the widget loads, so they must be set on the
            // component before that.
            timerNumber.Value = timeInSeconds;
            color.Value = bgColor;
            startTimer = viewModelInstance.GetTriggerProperty("StartTimer");
            {
                startTimer.OnTriggered += () =>
                {
                    // The coroutine fires the trigger again, which must not start a second one.
                    if (!timerRunning)
                    {
                        timerRunning = true;
                        StartCoroutine(TimerCouroutine());
                    }
                };
                if (alredyTriggered)
                {
                    StartTimer();
                }
            }
        }
    }

    public void StartTimer()
    {
        if (startTimer != null)
        {
            startTimer.Trigger();
        }
        else
        {
            alredyTriggered = true;
        }

    }

    IEnumerator TimerCouroutine()
    {
        StartTimer();
        yield return new WaitForSeconds(timeInSeconds);

        // onTimerEnds is raised before destruction so a listener such as TimerController can start
        // the next timer while this one still exists.
        this.onTimerEnds.Invoke();
        Debug.Log("Destroy");
        Destroy(gameObject);
    }

}
