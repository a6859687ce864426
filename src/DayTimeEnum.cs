/// <summary>
/// Two-value enum with members MANHA and NOITE, numbered zero and one.
/// </summary>
public enum DayTimeEnum
{
    MANHA,
    NOITE
}
