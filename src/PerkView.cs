/*
 * Skill-tree button for one perk. It shows the perk's cost, colors its icon by perk state, and on
 * Select records the choice in SkillTree and then raises SkillTreePerkSelected.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PerkView : MonoBehaviour
{
	[field:SerializeField] public SkillTreePerkSO PerkData { get; private set; }

	public Image Icon;
	public Button Button;
	public TMP_Text costText;

	private void Start()
	{
		costText.text = PerkData.Cost.ToString();
	}

	public void Select()
	{
		SkillTree.SelectPerk(PerkData);
		GameplayEvents.SkillTreePerkSelected(PerkData);
	}

	public void SetState(SkillTree.PerkState state)
	{
		// A state not listed here leaves the icon color unchanged.
		switch (state)
		{
			case SkillTree.PerkState.Locked:
				Icon.color = Color.gray;
				break;
			case SkillTree.PerkState.Unlocked:
				Icon.color = Color.green;
				break;
			case SkillTree.PerkState.Available:
				Icon.color = Color.red;
				break;
			case SkillTree.PerkState.Unlockable:
				Icon.color = Color.yellow;
				break;
		}
	}
}
