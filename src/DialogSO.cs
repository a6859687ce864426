/*
 * Dialog asset data: lines shown in order, then optional numbered choices, each naming the next
 * dialog asset to play, or null to end the conversation.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Dialog", menuName = "Dialog System/Dialog")]
public class DialogSO : ScriptableObject
{
    public string[] textLines;
    public int owner;
    public DialogChoice[] choices;
}

[System.Serializable]
public struct DialogChoice
{
    public string textLine;
    public DialogSO dialogToPlay;

    public DialogChoice(string text, DialogSO dialog)
    {
        textLine = text;
        dialogToPlay = dialog;
    }
}
