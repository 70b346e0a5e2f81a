/*
 * Drives the pause menu's three DialogButtons, and each one is optional. Touch-down on any of them
 * plays the shared click sound, and touch-up performs the action. Main menu clears the score and
 * pause flag and loads MainMenuScene. Restart resets the StaticVariables state and reloads the
 * current level. Resume sets the time scale back to 1 and swaps the pause panel for the controls.
 * Start needs an object named HudCamera carrying an AudioScript, or the lookup fails.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour
{
    public GameObject MainMenuButton;
    public GameObject restart;
    public GameObject PauseObj;
    public GameObject Controls;
    public GameObject resume;


    AudioScript mAudioScript;
    GameObject btnClick;


    void Start()
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();

        if (MainMenuButton != null)
        {
            MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
            MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;
        }

        if (restart != null)
        {
            restart.GetComponent<DialogButton>().TouchDown_Click_Event += restartClickListener;
            restart.GetComponent<DialogButton>().TouchUp_Click_Event += restartUpClickListener;
        }

        if (resume != null)
        {
            resume.GetComponent<DialogButton>().TouchDown_Click_Event += resumeClickListener;
            resume.GetComponent<DialogButton>().TouchUp_Click_Event += resumeUpClickListener;
        }


    }

    void MainMenuClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// Score and pause are cleared before the load because static fields outlive the scene. A
    /// stored preference flag is set to 1 just before leaving.
    /// </summary>
    void MainMenuUpClickListener(GameObject sender)
    {
        StaticVariables.score = 0;
        StaticVariables.game_Pause = false;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        Application.LoadLevel("MainMenuScene");

    }
    void restartClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// Reloads the current scene by index. The level state is reset first because statics persist
    /// across loads.
    /// </summary>
    void restartUpClickListener(GameObject sender)
    {
        StaticVariables.score = 0;
        StaticVariables.game_Pause = false;
        StaticVariables.resetValues();
        PauseObj.SetActive(false);
        Controls.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);

    }
    void resumeClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    /// <summary>
    /// Only resume restores Time.timeScale to 1. Main menu and restart load a scene without
    /// touching it.
    /// </summary>
    void resumeUpClickListener(GameObject sender)
    {
        Time.timeScale = 1;
        StaticVariables.game_Pause = false;

        PauseObj.SetActive(false);
        Controls.SetActive(true);
    }
}
