/*
 * Spawns enemies from a pool set by SetEnemies and keeps at most maxEnemiesInFight alive. Start
 * and each CombatStart fill up to that cap, and each enemy death removes that enemy and spawns one
 * replacement while the pool lasts. When both the pool and the field are empty, it raises
 * EnemiesOver. SetEnemies must run before Start or CombatStart; otherwise the cap is 0 and nothing
 * spawns.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    private int maxEnemiesInFight;
    /// <summary>
    /// Prefabs still to spawn. Each is removed once picked, so every entry spawns at most once.
    /// </summary>
    private List<Enemy> enemiesToSpawn = new ();
    private List<Enemy> currentEnemies = new ();

    private void Start()
    {
        SpawnStartingEnemies();
    }

    private void OnEnable()
    {
        GameplayEvents.OnEnemyDeath += OnEnemyDeath;
        GameplayEvents.OnCombatStart += SpawnStartingEnemies;
    }

    private void OnDisable()
    {
        GameplayEvents.OnEnemyDeath -= OnEnemyDeath;
        GameplayEvents.OnCombatStart -= SpawnStartingEnemies;
    }

    private void OnEnemyDeath(Enemy enemy)
    {
        // Removes the instance that died; an enemy not in currentEnemies leaves the list
        // unchanged.
        currentEnemies.Remove(enemy);
        if (enemiesToSpawn.Count == 0 && currentEnemies.Count == 0)
        {
            GameplayEvents.EnemiesOver();
            return;
        }
        // Only one replacement is spawned per death, so the field never grows past the cap through
        // deaths.
        if(currentEnemies.Count < maxEnemiesInFight)
        {
                SpawnEnemy();
        }
    }

    private void SpawnStartingEnemies()
    {
        // If the pool is smaller than the cap, the extra calls return without spawning.
        for (var i = 0; i < maxEnemiesInFight; i++)
        {
            SpawnEnemy();
        }
    }    
    private void SpawnEnemy()
    {
        if (enemiesToSpawn.Count == 0)
        {
            return;
        }
        var enemy = enemiesToSpawn[Random.Range(0, enemiesToSpawn.Count)];
        enemiesToSpawn.Remove(enemy);
        // The pool holds prefabs, and the clone is what gets tracked in currentEnemies.
        var newEnemy = Instantiate(enemy);
        newEnemy.transform.position = new Vector3(Random.Range(-5f, 5f), 1.5f, 0);
        // Rerolls x in [-5, 5] until the spawn is at least 3 units from every other Enemy, at most
        // 100 times: two enemies can already leave no such spot, and then the last roll stays.
        for (var tries = 0; tries < 100 && AreThereEnemiesClose(newEnemy); tries++)
        {
            newEnemy.transform.position = new Vector3(Random.Range(-5f, 5f), 1.5f, 0);
        }
        currentEnemies.Add(newEnemy);
    }

    private bool AreThereEnemiesClose(Enemy thisEnemy)
    {
        // Searches the whole scene, so the new clone finds itself; the inequality check below
        // skips it.
        var enemies = FindObjectsByType(typeof(Enemy), FindObjectsSortMode.None);
        foreach (var enemy in enemies)
        {
            if ((enemy != thisEnemy) && (Vector3.Distance(thisEnemy.transform.position, ((Enemy) enemy).transform.position) < 3))
            {
                return true;
            }
        }
        return false;
    }

    public void SetEnemies(List<Enemy> enemyList, int maxEnemies)
    {
        maxEnemiesInFight = maxEnemies;
        // Replaces whatever was left in the pool, but enemies already on the field stay tracked.
        enemiesToSpawn.Clear();
        enemiesToSpawn.AddRange(enemyList);
    }
}
