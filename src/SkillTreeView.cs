/*
 * Shows one cook's skill tree. On start and on each refresh request, it rebuilds a tree and
 * updates the point count, the level, each perk view's state and the selected perk's text. Perk
 * selection events change only the text panel.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class SkillTreeView : MonoBehaviour
{
    private ISkillTreeStatesGetter skillTreeStatesGetter;
    private ISkillTreeOwner testCookSkillTree;
    public Cook testCook;
    
    [SerializeField] public List<PerkView> perks;
    
    [SerializeField] private TMP_Text skillPointsValueText;
    
    [SerializeField] private TMP_Text perkTitle;
    [SerializeField] private TMP_Text perkDescription;
    [SerializeField] private TMP_Text cookLevel;
    
    private void Awake()
    {
        // Awake runs before OnEnable and Start, so the owner is ready before any event can trigger
        // a rebuild.
        testCookSkillTree = testCook.GetComponent<ISkillTreeOwner>();
    }

    void Start()
    {
        SetupSkillTree();
    }

    private void OnEnable()
    {
        GameplayEvents.OnSkillTreeUpdateRequested += SetupSkillTree;
        GameplayEvents.OnSkillTreePerkSelected += DisplayPerkText;
    }

    private void OnDisable()
    {
        GameplayEvents.OnSkillTreeUpdateRequested -= SetupSkillTree;
        GameplayEvents.OnSkillTreePerkSelected -= DisplayPerkText;
    }

    public void DisplayPerkText(SkillTreePerkSO perk)
    {
        // With no perk selected, both texts are cleared.
        if (perk == null)
        {
            perkTitle.text = "";
            perkDescription.text = "";
            return;
        }
        
        perkTitle.text = perk.Title;
        perkDescription.text = perk.Description;
    }
    
    private void SetupSkillTree()
    {
        skillTreeStatesGetter = SkillTreeFactory.NewSkillTree(testCookSkillTree);
        skillPointsValueText.text = testCookSkillTree.PerkPoints.ToString();
        SetupPerkViews();
        // The selected perk is static on SkillTree, so it survives the rebuild and is shown again.
        DisplayPerkText(SkillTree.selectedPerk);
        cookLevel.text = testCookSkillTree.Level.ToString();
    }
    
    /// <summary>
    /// Each state goes to the first view with the same perk asset; perks without a view are
    /// skipped. Locked nodes are shown first, so a perk's duplicate node from a locked parent never
    /// hides its state from an unlocked one.
    /// </summary>
    private void SetupPerkViews()
    {
        // OrderBy is stable and false sorts before true, so Locked nodes come first and the rest
        // follow in graph order. A later SetState on the same view wins.
        foreach (SkillTree.Node perkState in skillTreeStatesGetter.PerkStates.OrderBy(node => node.State != SkillTree.PerkState.Locked))
        {
            foreach (PerkView perkView in perks)
            {
                if (perkView.PerkData == perkState.PerkData)
                {
                    perkView.SetState(perkState.State);
                    break;
                }
            }
        }
    }
}
