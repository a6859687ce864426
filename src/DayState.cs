/// <summary>
/// Two-value enum naming a part of the day, Daytime or Evening.
/// </summary>
public enum DayState
{
    Daytime,
    Evening
}
