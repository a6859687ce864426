/*
 * Shows timers one after another. Each request spawns a SingleTimerController at once, but only
 * the head of the queue is started, and its onTimerEnds callback clears busy and starts the next.
 */
using System.Collections;
using UnityEngine;

public class TimerController : MonoBehaviour
{
    [SerializeField] GameObject timerPrefab;
    Queue queue = new Queue();
    bool busy = false;

    public void AddToQueue(float time, Color color)
    {
        SingleTimerController single = SpawnTimer(time, color);
        queue.Enqueue(single);

        // Only the first entry starts directly; later entries wait for the running timer's end
        // callback, and StartNext's busy check blocks a second start.
        if (queue.Count == 1)
        {
            StartNext();
        }
    }

    void StartNext()
    {
        if (queue.Count == 0 || busy) return;

        busy = true;

        SingleTimerController current = (SingleTimerController)queue.Dequeue();

        current.onTimerEnds += () =>
        {
            busy = false;
            StartNext();
        };

        current.StartTimer();
    }

    SingleTimerController SpawnTimer(float time, Color color)
    {
        var instance = Instantiate(timerPrefab, transform.position, Quaternion.Euler(90, 90, -90)).GetComponent<SingleTimerController>();
        instance.timeInSeconds = time;
        instance.bgColor = color;

        return instance;
    }
}
