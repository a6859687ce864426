/*
 * Asset listing a cook's perks, whose first entry is the tree's root, plus a point count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkillTreeData", menuName = "Kitchen/Data/Skill Tree", order = 1)]
public class SkillTreeDataSO : ScriptableObject
{
    [field: SerializeField]
    public List<SkillTreePerkSO> Perks { get; private set; }
    
    [SerializeField] public int perkPoints;
}
