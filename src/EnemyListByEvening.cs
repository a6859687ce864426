/*
 * Maps calendar days to enemy spawn lists. The current day from dayDataSO is compared with each
 * entry using Date.Equals, and the first match wins. When no entry matches, both lookups fall back
 * to the entry for a fixed first-day date; if that is missing too, they return null or 0.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyListByEvening", menuName = "Kitchen/Data/Enemy List By Evening")]
public class EnemyListByEveningSO : ScriptableObject
{
    [field: SerializeField]
    public List<DayAndEnemies> dayAndEnemiesList { get; private set; } = new List<DayAndEnemies>();
    [SerializeField]
    public DayDataSO dayDataSO;

    public List<Enemy> GetEnemiesForCurrentEvening()
    {
        var day = dayDataSO.CurrentDay;
        foreach (var dayAndEnemies in dayAndEnemiesList)
        {
            if (dayAndEnemies.day.Equals(day))
            {
                // Returns the spawn-list asset's own List. EnemySpawner.SetEnemies copies it with
                // AddRange before removing from its copy.
                return dayAndEnemies.enemySpawnList.Enemies;
            }
        }

        Debug.LogError($"No enemies found for day {day}, returning day one enemies.");
        // Fixed first-day date used as the fallback key.
        day = new Date(3, 5, 2001);

        foreach (var dayAndEnemies in dayAndEnemiesList)
        {
            if (dayAndEnemies.day.Equals(day))
            {
                return dayAndEnemies.enemySpawnList.Enemies;
            }
        }
     
        Debug.LogError("No enemies found for First Day, returning day one enemies.");
        // Callers get null when neither the current day nor the first day has an entry.
        return null;

    }
    /// <summary>
    /// Falls back to the first day's maximum as the enemies do, and gives 0 if that is missing too.
    /// </summary>
    public int GetMaxEnemiesInFight()
    {
        var day = dayDataSO.CurrentDay;
        foreach (var dayAndEnemies in dayAndEnemiesList)
        {
            if (dayAndEnemies.day.Equals(day))
            {
                return dayAndEnemies.enemySpawnList.MaxEnemiesInFight;
            }
        }

        return dayAndEnemiesList.Find(dayAndEnemies => dayAndEnemies.day.Equals(new Date(3, 5, 2001)))?.enemySpawnList.MaxEnemiesInFight ?? 0;
    }
}

/// <summary>
/// Declared as a class, so List.Find returns null when no day matches, which the ?. in
/// GetMaxEnemiesInFight relies on.
/// </summary>
[System.Serializable]
public class DayAndEnemies
{
    public Date day;
    public EnemySpawnListSO enemySpawnList;
}
