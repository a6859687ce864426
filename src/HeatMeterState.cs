/// <summary>
/// Heat levels ordered FREEZING to BURNING, so COUNT comes last with value five.
/// </summary>
public enum HeatMeterState
{
    FREEZING,
    COOL,
    PERFECT_SIMMER,
    HEATED,
    BURNING,
    COUNT
}
