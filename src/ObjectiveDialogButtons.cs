/*
 * Wires the objective dialog's OK button. Touch-down plays the click sound from the HudCamera's
 * AudioScript, and touch-up hides the dialog and shows the controls and the pause button.
 */
using UnityEngine;

public class ObjectiveDialogButtons : MonoBehaviour
{
    public GameObject OK;
    public GameObject Controls;

    public GameObject objectiveDialog;
    public GameObject pauseButton;

    AudioScript mAudioScript;
    GameObject btnClick;

    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();

        // OK is optional. Without it, no handlers are attached and the dialog cannot be closed
        // from here.
        if (OK != null)
        {
            OK.GetComponent<DialogButton>().TouchDown_Click_Event += restartClickListener;
            OK.GetComponent<DialogButton>().TouchUp_Click_Event += restartUpClickListener;
        }
    }

    void restartClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void restartUpClickListener(GameObject sender)
    {
        objectiveDialog.SetActive(false);
        Controls.SetActive(true);
        pauseButton.SetActive(true);
    }
}
