/*
 * Asset holding experience thresholds indexed by level, edited in the inspector and read-only from
 * code.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ProgressionDefinitionsData", menuName = "Kitchen/Data/Progression Definitions")]
public class ProgressionDefinitionsDataSO : ScriptableObject
{
    [field: SerializeField]
    [field: UnityEngine.Tooltip("The amount of XP needed to level up. (0 should not be used and 1 is the base level)")]
    public List<int> expNeededForLevel { get; private set; } = new();
}
