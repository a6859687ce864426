/*
 * Lists the enemy prefabs available for one evening and how many of them may be on the field at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemySpawnList", menuName = "Kitchen/Data/Enemy Spawn List")]
public class EnemySpawnListSO : ScriptableObject
{
    [field: SerializeField] public List<Enemy> Enemies { get; private set; }
    [field: SerializeField] public int MaxEnemiesInFight { get; private set; }
}
