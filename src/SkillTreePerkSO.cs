/*
 * One perk asset: title, description, cost, the perks that follow it, and an Unlocked flag that
 * only Unlock sets from code.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Skill Tree Perk", menuName = "Kitchen/Data/Skill Tree Perk")]
public class SkillTreePerkSO : ScriptableObject
{
    [field: SerializeField]
    public string Title { get; private set; }
    
    [field: SerializeField]
    public string Description { get; private set; }
    
    [field: SerializeField]
    public int Cost { get; private set; }
    
    /// <summary>
    /// These links form the graph that SkillTree walks recursively from the root.
    /// </summary>
    [field: SerializeField]
    public List<SkillTreePerkSO> NextPerks { get; private set; }
    
    [field: SerializeField]
    public bool Unlocked { get; private set; }
    
    public void Unlock()
    {
        Unlocked = true;
    }
}
