/*
 * A timer that registers with the TimerSystem singleton when constructed, so that instance must
 * already exist. Progress grows by frame time times a speed factor that starts at zero, so nothing
 * advances until SetSpeedModifier is called.
 */
using System;

public class Timer
{
    private readonly float _duration;
    private readonly Action _onComplete;

    private float _progress;
    private float _speedModifier;
    private float _elapsedTime;
    
    /// <summary>
    /// With duration 2 and speed 0.5, after 1 s progress is 0.5, Completion 0.25 and RemainingTime
    /// 3 seconds.
    /// </summary>
    public float Completion => _progress / _duration;
    public float RemainingTime => (_duration - _progress) / _speedModifier;
    public float Progress => _progress;
    public float ElapsedTime => _elapsedTime;
    
    public bool IsComplete => _progress >= _duration;

    public Timer(float duration, Action onComplete = null)
    {
        _duration = duration;
        _onComplete = onComplete;
        _progress = 0;
        
        TimerSystem.Instance.AddTimer(this);
    }
    
    public void Tick(float deltaTime)
    {
        _progress += deltaTime * _speedModifier;
        _elapsedTime += deltaTime;
        
        if (IsComplete)
        {
            // The callback runs on the first tick at or past the duration, and TimerSystem then
            // drops the timer.
            _onComplete?.Invoke();
        }
    }
    
    public void SetSpeedModifier(float speedModifier)
    {
        _speedModifier = speedModifier;
    }
}
