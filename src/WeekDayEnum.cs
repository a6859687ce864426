/// <summary>
/// Seven days from SEGUNDA to DOMINGO, numbered zero through six by default.
/// </summary>
public enum WeekDayEnum
{
    SEGUNDA,
    TERCA,
    QUARTA,
    QUINTA,
    SEXTA,
    SABADO,
    DOMINGO
}
