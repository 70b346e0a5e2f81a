/*
 * Decides at scene start whether to show the rating dialog in place of the menu buttons, counting
 * starts in PlayerPrefs. HideAll shows the dialog and hides the buttons, ShowAll does the reverse,
 * and both button handlers end in ShowAll.
 */
using UnityEngine;

public class RateDialogScript : MonoBehaviour {
    public GameObject PlayButton;
    public GameObject RateButton;
    public GameObject MoreAppsButton;
    public GameObject RemoveAdsButton;
    public GameObject RateDialog;
    // Use this for initialization
    void Start () {
        int show = PlayerPrefs.GetInt("MyRateDialog", 1);
        int rated = PlayerPrefs.GetInt("MyAlreadyRated");
        // The counter defaults to 1, so the dialog appears on the 3rd, 6th, 9th start and so on,
        // until MyAlreadyRated is 1.
        if (rated == 0 && show % 3 == 0) {
            HideAll();
        }
        show++;
        PlayerPrefs.SetInt("MyRateDialog", show);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ShowAll() {
        PlayButton.SetActive(true);
        RateButton.SetActive(true);
        MoreAppsButton.SetActive(true);
        RemoveAdsButton.SetActive(true);
        RateDialog.SetActive(false);
    }

    void HideAll() {
        PlayButton.SetActive(false);
        RateButton.SetActive(false);
        MoreAppsButton.SetActive(false);
        RemoveAdsButton.SetActive(false);
        RateDialog.SetActive(true);
    }

    public void NotNowButtonClicked() {
        ShowAll();
    }

    public void RateButtonButtonClicked() {
        // Once this is set, later starts no longer show the dialog.
        PlayerPrefs.SetInt("MyAlreadyRated", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id="+AdNetworkID_Android.PACKAGE_NAME);
        ShowAll();
    }
}
