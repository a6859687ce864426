using UnityEngine;

/// <summary>
/// Starts the evening fight with the current day's enemies.
/// </summary>
public class DayManager : MonoBehaviour
{
    public static DayManager instance;
    [SerializeField] private EnemyListByEveningSO enemyList;
    [SerializeField] private EnemySpawner enemySpawner;

    private void Awake()
    {
        instance = this;
    }

    public void StartEvening()
    {
        enemySpawner.SetEnemies(enemyList.GetEnemiesForCurrentEvening(), enemyList.GetMaxEnemiesInFight());
        GameplayEvents.CombatStart();
    }
}
