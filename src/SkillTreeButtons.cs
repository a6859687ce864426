/*
 * UI button handlers: unlock the selected perk and then request a skill tree refresh, or start the
 * evening.
 */
using UnityEngine;

public class SkillTreeButtons : MonoBehaviour
{
    public void UnlockSelectedPerk()
    {
        SkillTree.UnlockSelectedPerk();
        GameplayEvents.SkillTreeUpdateRequested();
    }
    public void StartEvening()
    {
        DayManager.instance.StartEvening();
    }
}
