/*
 * Handles the main menu. Its button handlers switch between the menu, help, exit, rate and mode
 * panels, and each plays a click through an AudioSource added in Start. Single-player goes to the
 * LevelSelection scene, while multiplayer stores the typed name under "UserName" and loads the
 * GamePlay(Multiplayer) scene. Start also counts menu visits to decide when to offer the rate
 * panel, and it shows the SabloSdk banner.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public AudioClip BtnClickClip;

	private AudioSource srcBtnClick;

	public GameObject helpScreen, MainMenu, exit_Panel, rate_Us_Panel, Mode_Panel;
    public Text TxtName;

	// Use this for initialization
	void Start ()
    {
		srcBtnClick = gameObject.AddComponent<AudioSource> ();
		AudioListener.pause = false;
		Time.timeScale = 1;

		// Counted on every menu load; on every 8th visit (8, 16, ...) the rate panel opens in
		// place of the menu.
		Preferences.Instance.RateUs++;
		Debug.Log (Preferences.Instance.RateUs);

		if (Preferences.Instance.RateUs % 8 == 0) {
			Debug.Log ("in rateus");
			MainMenu.SetActive (false);
			rate_Us_Panel.SetActive (true);
		}

        // Sequence 0 is requested one second after the menu starts; Invoke's delay uses scaled
        // time, so it depends on timeScale being set to 1 just above.
        Invoke("lateAd", 1);
        SabloSdk.Instance.ShowBanner();
        SabloSdk.Instance.LogScreen("MainMenu");
    }

    void lateAd()
    {
        SabloSdk.Instance.ShowSequence(0);
    }
	
	// Update is called once per frame
	void Update () {

	}

	public void btn_Play(){
		PlaySound ();
		Mode_Panel.SetActive(true);
		
	}

	public void btn_RemoveAds(){
		
	}

	public void btn_help(){
		PlaySound ();
		MainMenu.SetActive (false);
		helpScreen.SetActive (true);
		// Audio stays paused while help is open, and help_Back turns it back on.
		AudioListener.pause = true;
	}
	public void help_Back(){
		PlaySound ();
		MainMenu.SetActive (true);
		helpScreen.SetActive (false);
        SabloSdk.Instance.ShowSequence(0);
        AudioListener.pause = false;
    }
	public void btn_More_Fun(){
		
	}

	public void btn_Rate_Us(){
	}
	public void btn_rate_yes(){
		PlaySound ();
		rate_Us_Panel.SetActive (false);
		MainMenu.SetActive (true);

	}
	public void btn_RateNo(){
		PlaySound ();
		MainMenu.SetActive (true);
		rate_Us_Panel.SetActive (false);

	}
	public void btn_Exit(){
		PlaySound ();
		AudioListener.pause = true;
		exit_Panel.SetActive (true);
		MainMenu.SetActive (false);
	}

	public void btn_Exit_Yes(){
		PlaySound ();
		Application.Quit ();
	}
	public void btn_Exit_No(){
		PlaySound ();
		AudioListener.pause = false;
		exit_Panel.SetActive (false);
		MainMenu.SetActive (true);
	}

	public void get_Free_Games(){
				
	}
	public void PlaySound(){
		srcBtnClick.clip = BtnClickClip;
		srcBtnClick.Play ();
	}

    public void MultiPlayer()
    {
        // GameManager deletes this key when the application quits.
        PlayerPrefs.SetString("UserName", TxtName.text);
        StartCoroutine(Load());
    }

    public void SinglePlayer()
    {
        
        PlaySound();

        Application.LoadLevel("LevelSelection");

    }

    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator ();
        // Yields for a frame so that the activity indicator started above is running before the
        // blocking LoadLevel.
        yield return new WaitForSeconds (0);
        Application.LoadLevel("GamePlay(Multiplayer)");
    }

}
