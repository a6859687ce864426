/*
 * Builds a per-owner snapshot of perk states by walking the perk graph from the owner's first
 * perk, and unlocks a selected perk. The selected perk and the owner are static, so SetOwner on
 * any tree changes which owner UnlockSelectedPerk charges. Unlocking rebuilds a fresh tree to
 * check the perk's state, then spends points and sets the perk asset's Unlocked flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillTree : ISkillTreeStatesGetter
{
    public enum PerkState
    {
        Locked,
        Unlocked,
        Available,
        /// <summary>
        /// An Available perk the owner can currently pay for; only SetupSkillTree's second pass
        /// assigns it.
        /// </summary>
        Unlockable
    }

    public class Node
    {
        public PerkState State { get; set; }
        public SkillTreePerkSO PerkData { get; set; }
        
        public int Cost { get; set; }

        public Node(SkillTreePerkSO perk, PerkState state, int cost)
        {
            State = state;
            PerkData = perk;
            Cost = cost;
        }
    }
    
    public static SkillTreePerkSO selectedPerk { get; private set; }
    
    public List<Node> PerkStates { get; private set; } = new List<Node>();
    
    private static ISkillTreeOwner _currentOwner;

    public static void UnlockSelectedPerk()
    {
        if (_currentOwner == null || selectedPerk == null) return;
        // Only a perk that the tree shows as available can be unlocked, not an owned or a locked one.
        if (!SkillTreeFactory.NewSkillTree(_currentOwner).PerkStates.Exists(node =>
                node.PerkData == selectedPerk && node.State is PerkState.Available or PerkState.Unlockable)) return;
        // The cost is read from the perk asset, not from a node.
        if (_currentOwner.PerkPoints < selectedPerk.Cost)
        {
            Debug.Log("Not enough perk points to unlock " + selectedPerk.Title);
            return;
        }
        
        _currentOwner.ExpendPerkPoints(selectedPerk.Cost);
        selectedPerk.Unlock();
    }
    
    public static void SelectPerk(SkillTreePerkSO perkData)
    {
        selectedPerk = perkData;
    }
    
    public void SetOwner(ISkillTreeOwner owner)
    {
        _currentOwner = owner;
        SetupSkillTree();
    }
    
    private void SetupSkillTree()
    {
        PerkStates = new List<Node>();
        // The first perk is the root and counts as unlocked whatever its own flag says.
        SetupPerkState(_currentOwner.Data.Perks[0], PerkState.Unlocked);
        
        foreach (Node perkState in PerkStates)
        {
            // Second pass after the walk: with 3 points, an Available perk costing 3 becomes
            // Unlockable and one costing 4 stays Available.
            if (perkState.State == PerkState.Available)
                if(perkState.Cost <= _currentOwner.PerkPoints)
                    perkState.State = PerkState.Unlockable;
        }
    }
    
    // Record the state of a perk, then recursively of the perks that follow it
    private void SetupPerkState(SkillTreePerkSO perk, PerkState state)
    {
        // A perk reachable from several parents gets one node per path, possibly with different
        // states.
        PerkStates.Add(new Node(perk, state, perk.Cost));

        foreach (SkillTreePerkSO nextPerk in perk.NextPerks)
        {
            if (nextPerk.Unlocked)
            {
                // populate unlocked perks
                SetupPerkState(nextPerk, PerkState.Unlocked);
            }
            else
            {
                // Perks following an unlocked perk are available, all others are locked
                SetupPerkState(nextPerk, state == PerkState.Unlocked 
                    ? PerkState.Available 
                    : PerkState.Locked);
            }
        }
    }
}
