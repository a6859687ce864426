using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single instance that ticks every active timer each frame with scaled delta time.
/// </summary>
public class TimerSystem : MonoBehaviour
{
    private List<Timer> activeTimers;
    public static TimerSystem Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            activeTimers = new List<Timer>();
        }
        else
        {
            // A later duplicate destroys its whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        // Finished timers are removed after the loop, and the loop walks a copy, because changing
        // the list while iterating it throws; a timer made by a callback ticks from the next frame.
        List<Timer> completedTimers = new List<Timer>();
        
        foreach (var timer in new List<Timer>(activeTimers))
        {
            timer.Tick(Time.deltaTime);
            if (timer.IsComplete)
            {
                completedTimers.Add(timer);
            }
        }

        foreach (var timer in completedTimers)
        {
            activeTimers.Remove(timer);
        }
    }

    public void AddTimer(Timer timer)
    {
        activeTimers.Add(timer);
    }
}
