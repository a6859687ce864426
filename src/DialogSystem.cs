/*
 * Steps through a dialog one line per Down Arrow press. When updateDialog is set, Update shows the
 * next line; after the last line it either lists numbered choices and waits for keys 1 to 3, or
 * finishes the dialog. A chosen option starts its linked dialog through StartNewDialog and sets
 * updateDialog, so that dialog's first line appears at once. OpenMenu hides the skill tree and
 * calendar and passes startDialog to the DialogController, whose onClose event brings them back
 * through CloseMenu.
 */
using TMPro;
using UnityEngine;

public class DialogSystem : MonoBehaviour
{
    public TMP_Text dialogText;
    public DialogSO startDialog;
    
    [SerializeField] DialogController dialogController;
    [Header("UI")]
    public GameObject dialogMenu;
    public GameObject skillTreeMenu;
    public GameObject calendarViewUI;
    public GameObject moreDialogIcon;
    [Header("INTERNAL")]
    public DialogSO currentDialog;
    /// <summary>
    /// Index of the next line to show. It is advanced as each line is read and reset to 0 whenever
    /// a dialog starts or finishes.
    /// </summary>
    public int currentTextLine = 0;
    /// <summary>
    /// Set by Down Arrow or by a choice and consumed on the next Update. If it is set while no
    /// dialog is current, it stays set, so the next dialog shows its first line right away.
    /// </summary>
    public bool updateDialog = false;
    
    public bool waitingForPlayerToChooseAnOption = false;


    private void Start()
    {
        dialogController.onClose += CloseMenu;
    }

    private void Update()
    {
        if (currentDialog != null)
        {
            if (updateDialog)
            {
                updateDialog = false;
                if (currentDialog.textLines != null)
                {
                    if (currentDialog.textLines.Length > 0)
                    {
                        // Reads the line and then advances the index. With three lines, presses
                        // show index 0, 1 and 2; after index 2 is shown, currentTextLine is 3,
                        // which reaches Length and enters the end-of-dialog branch.
                        string newText = currentDialog.textLines[currentTextLine++];

                        if (currentTextLine >= currentDialog.textLines.Length)
                        {
                            if (currentDialog.choices != null &&
                                currentDialog.choices.Length > 0)
                            {
                                moreDialogIcon.SetActive(false);
                                waitingForPlayerToChooseAnOption = true;
                                // Rebuilds the text as the last line, a blank line, and then one
                                // "n- choice" row per option, numbered from 1 to match keys Alpha1
                                // to Alpha3.
                                newText = currentDialog.textLines[currentTextLine - 1] + "\n";
                                for (int i = 0; i < currentDialog.choices.Length; ++i)
                                {
                                    newText += "\n" + (i + 1) + "- " +
                                               currentDialog.choices[i].textLine;
                                }
                            }
                            else
                            {
                                // Clears currentDialog, but newText still holds the last line, so
                                // the line below leaves it on screen.
                                FinishDialog();
                            }
                        }


                        dialogText.text = newText;
                    }
                }
            }

            // Runs in the same frame as the line update, so a key already held down is checked as
            // soon as the choices appear. Only the first three choices can be picked.
            if (waitingForPlayerToChooseAnOption)
            {
                int numberOfChoices = currentDialog.choices.Length;
                if (Input.GetKeyDown(KeyCode.Alpha1) && numberOfChoices > 0)
                {
                    StartNewDialog(currentDialog.choices[0].dialogToPlay);
                    updateDialog = true;
                    waitingForPlayerToChooseAnOption = false;
                }

                if (Input.GetKeyDown(KeyCode.Alpha2) && numberOfChoices > 1)
                {
                    StartNewDialog(currentDialog.choices[1].dialogToPlay);
                    updateDialog = true;
                    waitingForPlayerToChooseAnOption = false;
                }

                if (Input.GetKeyDown(KeyCode.Alpha3) && numberOfChoices > 2)
                {
                    StartNewDialog(currentDialog.choices[2].dialogToPlay);
                    updateDialog = true;
                    waitingForPlayerToChooseAnOption = false;
                }

                // A choice whose dialogToPlay is null leaves currentDialog null after
                // StartNewDialog, and FinishDialog then resets the index.
                if (currentDialog == null)
                {
                    FinishDialog();
                }
            }
        }

        // Ignored while choices are shown, so Down Arrow cannot skip past them.
        if (Input.GetKeyDown(KeyCode.DownArrow) && !waitingForPlayerToChooseAnOption)
        {
            updateDialog = true;
        }
    }

    public void OpenMenu()
    {
        skillTreeMenu.SetActive(false);
        calendarViewUI.SetActive(false);
        updateDialog = true;

        dialogController.StartDialog(startDialog);
    }

    public void CloseMenu()
    {
        skillTreeMenu.SetActive(true);
        calendarViewUI.SetActive(true);
    }

    public void StartNewDialog(DialogSO dialog)
    {
        currentDialog = dialog;
        currentTextLine = 0;

        // The more-text icon shows only when the new dialog has at least two lines.
        moreDialogIcon.SetActive(currentDialog != null && currentDialog.textLines.Length > 1);
    }

    public void FinishDialog()
    {
        currentDialog = null;
        currentTextLine = 0;
        Debug.Log("Dialog Finished");
    }
}
