/*
 * Drives the level-selection screen. Start enables the buttons for unlocked levels and shows the
 * lock sprite on the rest. A pressed level is saved to Preferences, and then the GamePlay scene
 * loads asynchronously while the loading bar follows its progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public AudioClip BtnClickClip;

	private AudioSource srcBtnClick;

	public GameObject pleaseWait;
	public Button[] levels;
	public Sprite lockSprite;
    public Image LoadingBar;
    AsyncOperation async;

	// Use this for initialization
	void Start () {

		srcBtnClick = gameObject.AddComponent<AudioSource> ();
		Time.timeScale = 1;
		pleaseWait.SetActive (false);
		for (int i=0; i < levels.Length; i++) {
			
			// The first LevelUnlock buttons are open: with LevelUnlock 3, buttons 0 to 2 are
			// enabled.
			if (i <= Preferences.Instance.LevelUnlock - 1) {
				Debug.Log ("Level = " + i);
				levels [i].enabled = true;
				levels [i].transform.FindChild ("lock").gameObject.SetActive (false);
			} else {
				levels [i].enabled = false;
				levels [i].transform.FindChild ("lock").GetComponent<Image> ().sprite = lockSprite;
			}
		
		}
	}

    public void Update()
    {
        if (async != null)
        {
            LoadingBar.fillAmount = async.progress;
        }

    }
	public void btn_back(){
		PlaySound ();
        SabloSdk.Instance.ShowSequence(0);
        Application.LoadLevel ("MainMenu");
	}

	public void SelectLevelPress(int levelNum){
		PlaySound ();
		pleaseWait.SetActive (true);
		// GameManager.Start reads this value to choose which level object to turn on.
		Preferences.Instance.Level = levelNum;
		StartCoroutine (lateAds ());

	}
	IEnumerator lateAds(){
        // Waits 2.5 seconds in total, with the wait panel showing, before the load starts.
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(LoadLevel());
    }
	
    public void PlaySound(){
		srcBtnClick.clip = BtnClickClip;
		srcBtnClick.Play ();
	}

    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync("GamePlay");
        yield return async;
    }
}
