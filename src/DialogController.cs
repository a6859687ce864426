/*
 * Runs a branching dialog through a Rive view model. Once the widget loads, the named view-model
 * properties are bound and the canvas stays hidden until StartDialog shows it. Each dialog's text
 * lines appear one per click on the dialog trigger, with a one-second lockout after each line, and
 * the choice buttons appear with the last line. The three choice buttons are built with NextDialog
 * as their callback. The fourth button or a null dialog hides the canvas and raises onClose.
 */
using System.Collections;
using System.Collections.Generic;
using Rive;
using Rive.Components;
using TMPro;
using UnityEngine;

public class DialogController : MonoBehaviour
{
    public RiveWidget riveWidget;
    public Canvas canvas;
    private DialogSO currentDialog;
    /// <summary>
    /// Set for one second after each shown line by TextTimeout; while it is true, clicks on the
    /// dialog are ignored.
    /// </summary>
    private bool writingText = false;
    /// <summary>
    /// Index into currentDialog.textLines of the line on screen; NextDialog resets it to 0.
    /// </summary>
    private int currentText = 0;
    private ViewModelInstanceStringProperty dialogText;
    private ViewModelInstanceBooleanProperty hasNext;
    private ViewModelInstanceBooleanProperty showText;
    private ViewModelInstanceBooleanProperty showButtons;
    private ViewModelInstanceTriggerProperty onDialogClick;

    DialogBtn btn1;
    DialogBtn btn2;
    DialogBtn btn3;

    public System.Action onClose;
    void OnEnable()
    {
        riveWidget.OnWidgetStatusChanged += HandleWidgetStatusChanged;
    }

    void OnDisable()
    {
        riveWidget.OnWidgetStatusChanged -= HandleWidgetStatusChanged;
    }

    void HandleWidgetStatusChanged()
    {
        // Every property field stays null until this branch runs, so StartDialog and NextDialog
        // depend on the widget having loaded.
        if (riveWidget.Status == WidgetStatus.Loaded)
        {
            var viewModelInstance = riveWidget.StateMachine.ViewModelInstance;
            dialogText =
                viewModelInstance.GetStringProperty("Text");
            showText = viewModelInstance.GetBooleanProperty("ShowText");
            showButtons = viewModelInstance.GetBooleanProperty("ShowButtons");
            hasNext = viewModelInstance.GetBooleanProperty("HasNext");
            onDialogClick = viewModelInstance.GetTriggerProperty("OnDialogClick");
            // Each click on the dialog surface advances to the next line via NextText.
            onDialogClick.OnTriggered += NextText;
            btn1 = new DialogBtn(viewModelInstance.GetViewModelInstanceProperty("Btn1"), NextDialog);
            btn2 = new DialogBtn(viewModelInstance.GetViewModelInstanceProperty("Btn2"), NextDialog);
            btn3 = new DialogBtn(viewModelInstance.GetViewModelInstanceProperty("Btn3"), NextDialog);
            // The fourth button is the fixed exit button: its label is set once here and its click
            // closes the dialog, whatever DialogSO is showing.
            var btn4 = viewModelInstance.GetViewModelInstanceProperty("Btn4");
            btn4.GetStringProperty("Text").Value = "Sair";
            btn4.GetTriggerProperty("OnClick").OnTriggered += HandleClose;
            canvas.enabled = false;
        }
    }
    public void StartDialog(DialogSO initialDialog)
    {
        canvas.enabled = true;
        NextDialog(initialDialog);
    }

    /// <summary>
    /// Choices beyond the third are ignored because only three choice buttons exist. Buttons are
    /// cleared first so a dialog with fewer choices hides the previous dialog's extra ones. A null
    /// dialog ends the conversation as the exit button does.
    /// </summary>
    void NextDialog(DialogSO nextDialog)
    {
        if (nextDialog == null)
        {
            HandleClose();
            return;
        }
        ResetButtons();
        currentText = 0;
        // All flags are cleared before the new dialog is drawn so nothing from the previous dialog
        // stays visible; ShowDialogText then sets the ones the first line needs.
        showButtons.Value = false;
        showText.Value = false;
        hasNext.Value = false;
        currentDialog = nextDialog;

        if (currentDialog.choices.Length > 0)
        {
            btn1.SetChoice(currentDialog.choices[0]);
        }
        if (currentDialog.choices.Length > 1)
        {
            btn2.SetChoice(currentDialog.choices[1]);
        }
        if (currentDialog.choices.Length > 2)
        {
            btn3.SetChoice(currentDialog.choices[2]);
        }
        ShowDialogText();
    }

    void ShowDialogText()
    {
        // Past the last line nothing changes, so clicks after the final line do nothing; the same
        // guard means a dialog with no text lines leaves text and buttons hidden.
        if (currentDialog.textLines.Length <= currentText)
        {
            return;
        }
        // Setting false before true gives ShowText a false-to-true change for every line, even
        // when it was already true.
        showText.Value = false;
        dialogText.Value = currentDialog.textLines[currentText];
        showText.Value = true;
        StartCoroutine(TextTimeout());

        // On the last line the buttons appear and HasNext drops; with three lines, indices 0 and 1
        // set HasNext and index 2 shows the buttons.
        if (currentDialog.textLines.Length - 1 <= currentText)
        {
            showButtons.Value = true;
            hasNext.Value = false;
        }
        else
        {
            hasNext.Value = true;
        }

    }

    void ResetButtons()
    {
        btn1.SetChoice(null);
        btn2.SetChoice(null);
        btn3.SetChoice(null);
    }

    IEnumerator TextTimeout()
    {
        writingText = true;
        yield return new WaitForSeconds(1f);
        writingText = false;
    }

    void NextText()
    {
        // Clicks within one second of a line being shown are dropped, not queued.
        if (writingText)
        {
            return;
        }
        currentText++;
        ShowDialogText();
    }

    void HandleClose()
    {
        canvas.enabled = false;
        onClose.Invoke();
    }
}
