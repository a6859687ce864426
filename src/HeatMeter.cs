/*
 * Holds the heat value, which is raised and lowered only through GameplayEvents and clamped to
 * 0..maxMeter; passing either bound raises PlayerDefeated. Each change sends the value to
 * HeatBarController.Instance and recomputes the static State band that other code reads.
 */
using UnityEngine;

public class HeatMeter : MonoBehaviour
{
    public float initialMeter;
    public float maxMeter;
    [Header("INTERNAL")]
    public float currentMeter;
    /// <summary>
    /// Static, so it is shared by all instances and keeps its last band after this object is gone.
    /// </summary>
    public static HeatMeterState State { get; private set; }

    private bool cantLose = false;

    private void OnEnable()
    {
        GameplayEvents.OnAddHeat += AddHeat;
        GameplayEvents.OnReduceHeat += ReduceHeat;
    }
    
    private void Start()
    {
        // Goes through the event, which this object has already subscribed to in OnEnable, so
        // initialMeter is added to the serialized currentMeter and the clamp and defeat checks
        // apply to it.
        GameplayEvents.AddHeat(initialMeter);
        UpdateHeatMeter();
    }

    private void Update()
    {
        // F1 toggles a mode that pins heat at 50 every frame, overriding any changes made through
        // events.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            cantLose = !cantLose;
        }
        if (cantLose)
        {
            currentMeter = 50;
            UpdateHeatMeter();
        }
    }

    private void OnDisable()
    {
        GameplayEvents.OnAddHeat -= AddHeat;
        GameplayEvents.OnReduceHeat -= ReduceHeat;
    }

    public void AddHeat(float value)
    {
        currentMeter += value;
        // Defeat triggers only when the value goes strictly past maxMeter; landing exactly on it
        // does not.
        if (currentMeter > maxMeter)
        {
            currentMeter = maxMeter;
            GameplayEvents.PlayerDefeated();
        }
        UpdateHeatMeter();
    }

    public void ReduceHeat(float value)
    {
        currentMeter -= value;
        // Only falling below 0 defeats; reaching exactly 0 does not.
        if (currentMeter < 0)
        {
            currentMeter = 0;
            GameplayEvents.PlayerDefeated();
        }
        UpdateHeatMeter();
    }

    public void UpdateHeatMeter()
    {
        HeatBarController.Instance.SetHeat(currentMeter);
        // Bands: below 10 FREEZING, 10 to 40 COOL, 40 to 60 PERFECT_SIMMER, 60 to 90 HEATED, 90 to
        // 100 BURNING. For example, 55 gives PERFECT_SIMMER. At 100 or above, no band matches and
        // the previous State is kept.
        State = currentMeter switch
        {
            < 40 and >= 0 and < 10 => HeatMeterState.FREEZING,
            < 40 and >= 0 and >= 10 => HeatMeterState.COOL,
            < 90 and >= 40 and < 60 => HeatMeterState.PERFECT_SIMMER,
            < 90 and >= 40 and >= 60 => HeatMeterState.HEATED,
            < 100 and >= 90 => HeatMeterState.BURNING,
            _ => State
        };
    }
}
