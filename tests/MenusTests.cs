/*
 * Checks the skill tree screen and the dialog system in scene 1. Icons reads the three perk icon
 * colours and Text reads a label, so tests can compare the screen with the perk states. The dialog
 * tests play the start dialog both by clicking its widget and by the keyboard, including choices
 * that lead to a further dialog or end it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenusTests : GameTest
{
    static Color[] Icons() => Enumerable.Range(1, 3).Select(i => Get<Image>("Perk" + i).color).ToArray();
    static string Text(string name) => Get<TMP_Text>(name).text;

    [Fact]
    public void Skill_tree_shows_states_points_and_perk_text_and_unlocks_only_an_available_perk_the_points_pay()
    {
        Run("scene 1");
        // With one point, the icons show unlocked, unlockable and locked perks as green, yellow
        // and gray.
        Assert.Equal(new[] { Color.green, Color.yellow, Color.gray }, Icons());
        Assert.Equal(("1", "1"), (Text("PerkPoints"), Text("CookLevel")));

        game.CookTree.perkPoints = 2;
        // The third perk is locked, so Unlock only shows its text and spends nothing.
        Run("click Perk3", "click Unlock");
        Assert.Equal(("Head Chef", "Runs the whole kitchen."), (Text("PerkTitle"), Text("PerkDescription")));
        Assert.Equal("2", Text("PerkPoints"));
        Assert.False(game.CookTree.Perks[2].Unlocked);

        // The second Unlock click finds the perk already unlocked and spends nothing more.
        Run("click Perk2", "click Unlock", "click Unlock");
        Assert.Equal("Salad Days", Text("PerkTitle"));
        Assert.Equal("1", Text("PerkPoints"));
        Assert.True(game.CookTree.Perks[1].Unlocked);
        // The third perk is now available, but one point cannot pay for it, so it shows red.
        Assert.Equal(new[] { Color.green, Color.green, Color.red }, Icons());

        Run("click Perk3", "click Unlock");
        Assert.Equal("1", Text("PerkPoints"));
        Assert.False(game.CookTree.Perks[2].Unlocked);
    }

    [Fact]
    public void Perk_states_follow_unlocked_perks_and_the_points_at_hand()
    {
        Run("scene 1");
        var cook = Get<Cook>("Cook");
        // The tree is rebuilt after the points are set, so the states read the new count.
        SkillTree.PerkState[] States(int points)
        {
            game.CookTree.perkPoints = points;
            return SkillTreeFactory.NewSkillTree(cook).PerkStates.Select(node => node.State).ToArray();
        }
        Assert.Equal(new[] { SkillTree.PerkState.Unlocked, SkillTree.PerkState.Available, SkillTree.PerkState.Locked }, States(0));
        Assert.Equal(new[] { SkillTree.PerkState.Unlocked, SkillTree.PerkState.Unlockable, SkillTree.PerkState.Locked }, States(1));
        game.CookTree.Perks[1].Unlock();
        // Unlocking the second perk makes the third available; it becomes unlockable only with two
        // points.
        Assert.Equal(new[] { SkillTree.PerkState.Unlocked, SkillTree.PerkState.Unlocked, SkillTree.PerkState.Available }, States(1));
        Assert.Equal(new[] { SkillTree.PerkState.Unlocked, SkillTree.PerkState.Unlocked, SkillTree.PerkState.Unlockable }, States(2));
    }

    [Fact]
    public void Talking_plays_the_dialog_line_by_line_with_choices_and_Sair_closes_it()
    {
        Run("scene 1");
        var tree = Find("SkillTree");
        var calendar = Find("Calendar");
        Run("click Talk");
        Assert.False(tree.activeSelf || calendar.activeSelf);
        Assert.True(Get<Canvas>("Dialog").enabled);
        Assert.Equal(("Welcome to the kitchen.", true, true), (View("Dialog", "Text"), View("Dialog", "ShowText"), View("Dialog", "HasNext")));

        // A click right after opening keeps the first line showing.
        Run("trigger Dialog OnDialogClick");
        Assert.Equal("Welcome to the kitchen.", View("Dialog", "Text"));
        Run("wait 1", "trigger Dialog OnDialogClick", "wait 1", "trigger Dialog OnDialogClick");
        Assert.Equal(("What now?", false, true), (View("Dialog", "Text"), View("Dialog", "HasNext"), View("Dialog", "ShowButtons")));
        // The third choice is blank, and the fourth, Sair, closes the dialog.
        Assert.Equal(new[] { "Tell me more", "Back to work", "", "Sair" }, Enumerable.Range(1, 4).Select(i => View("Dialog", $"Btn{i}/Text")));

        Run("trigger Dialog Btn1/OnClick");
        // Choosing Tell me more moves to its dialog, which has no choices, so the buttons clear.
        Assert.Equal(("We cook for whoever comes at night.", ""), (View("Dialog", "Text"), View("Dialog", "Btn1/Text")));
        Run("trigger Dialog Btn4/OnClick");
        Assert.False(Get<Canvas>("Dialog").enabled);
        // The dialog hid the skill tree and the calendar, and closing it restores them.
        Assert.True(tree.activeSelf && calendar.activeSelf);
    }

    [Fact]
    public void Keyboard_dialog_shows_a_line_per_down_arrow_lists_the_choices_and_finishes()
    {
        Run("scene 1");
        var system = Get<DialogSystem>("DialogSystem");
        var more = Find("MoreIcon");
        system.StartNewDialog(game.StartDialog);
        Assert.True(more.activeSelf);
        // Each DownArrow shows the next line, and the MoreIcon stays on while lines remain.
        Run("key DownArrow", "wait 0.02");
        Assert.Equal("Welcome to the kitchen.", system.dialogText.text);
        Run("key DownArrow", "wait 0.02", "key DownArrow", "wait 0.02", "key DownArrow", "wait 0.02");
        // The choice line lists its options numbered, and the icon goes off.
        Assert.Equal("What now?\n\n1- Tell me more\n2- Back to work", system.dialogText.text);
        Assert.False(more.activeSelf);

        Run("key Alpha1", "wait 0.02");
        Assert.Equal("We cook for whoever comes at night.", system.dialogText.text);
        // Past the last line, the dialog logs Dialog Finished and clears currentDialog.
        var log = Output(() => Run("key DownArrow", "wait 0.02"));
        Assert.Equal("Keep the stove in check.", system.dialogText.text);
        Assert.Contains("Dialog Finished", log);
        Assert.Null(system.currentDialog);
    }

    [Fact]
    public void A_choice_without_a_dialog_ends_it_by_click_and_by_key()
    {
        Run("scene 1", "click Talk", "wait 1", "trigger Dialog OnDialogClick", "wait 1", "trigger Dialog OnDialogClick", "wait 1");
        // Back to work carries no dialog, so picking it closes the dialog just as Sair does.
        Run("trigger Dialog Btn2/OnClick");
        Assert.False(Get<Canvas>("Dialog").enabled);
        Assert.True(Find("SkillTree").activeSelf);

        var system = Get<DialogSystem>("DialogSystem");
        system.StartNewDialog(game.StartDialog);
        Run("key DownArrow", "wait 0.02", "key DownArrow", "wait 0.02", "key DownArrow", "wait 0.02");
        Assert.True(system.waitingForPlayerToChooseAnOption);
        // The same choice made with key Alpha2 ends the keyboard dialog.
        Assert.Contains("Dialog Finished", Output(() => Run("key Alpha2")));
        Assert.Null(system.currentDialog);
    }
}
