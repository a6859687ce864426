/*
 * Binds a Rive view-model button's Text and OnClick trigger. SetChoice fills the label and stores
 * the choice, and a click passes that choice's dialog to the callback only while a choice is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogBtn
{
    public DialogBtn(Rive.ViewModelInstance btn, System.Action<DialogSO> onClick)
    {
        text = btn.GetStringProperty("Text");
        text.Value = "";
        btn.GetTriggerProperty("OnClick").OnTriggered += () =>
        {
            if (choice.HasValue) onClick.Invoke(choice?.dialogToPlay);
        };
    }

    public void SetChoice(DialogChoice? choice = null)
    {
        this.choice = choice;
        text.Value = !choice.HasValue ? "" : choice?.textLine;
    }

    Rive.ViewModelInstanceStringProperty text;
    DialogChoice? choice;
}
