/*
 * Runs a gameplay scene in both single-player and networked play. It turns on the level object
 * chosen by Preferences.Instance.Level, then checks each frame for the player's death or for the
 * enemy count reaching zero, and shows the game-over or level-complete panel. The modes are told
 * apart by scene name: "GamePlay(Multiplayer)" ends with "r)" and "GamePlay" ends with "y". In
 * multiplayer, a result updates the stored win, loss and height totals, and the player's network
 * objects are destroyed and the room left before a panel or another scene appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

	public GameObject[] Levels;
	public GameObject Sword;
    public GameObject ironMan2;
    public GameObject LevelComplete, GameOver;
    public GameObject pausePanel, pnPleaseWait;
    /// <summary>
    /// Static, so it outlives the scene; Unity's null check on destroyed objects makes Update
    /// search for the Player tag again after a reload.
    /// </summary>
    public static GameObject player;
    bool onceLevel;
    public GameObject[] enemiesList;
    /// <summary>
    /// Set in Start from the NinjaAI-tagged objects, and Update ends the level at zero or below, so
    /// a scene with none completes on its first frame.
    /// </summary>
    public int enemiesCount;
    /// <summary>
    /// Kept so that Update can copy the load progress, 0 to 1, onto LoadingBar.
    /// </summary>
    AsyncOperation async;
    public Image LoadingBar;

    /// <summary>
    /// isDead starts true and is cleared after the first game-over, so a loss is counted and its
    /// screen shown once per scene. LCScore does the same for win stats; a loss clears it too, so no
    /// win is recorded after a loss.
    /// </summary>
    bool isDead = true,LCScore=true;
    public Text LC_Wins, LC_Looses, LC_Life_Height, LC_Highest_Height, LC_Last_Height;
    public Text GO_Wins, GO_Looses, GO_Life_Height, GO_Highest_Height, GO_Last_Height;

	// Use this for initialization
	void Start ()
    {

        if (Preferences.Instance.Level == 5) {
            ironMan2.SetActive (true);
        }
		// Pause and the end panels leave timeScale at 0, and the main menu's help and exit screens
		// pause the global AudioListener, so both are restored here.
		Time.timeScale = 1;
		AudioListener.pause = false;
		// Level is 1-based: Level 3 turns on Levels[2].
		Levels [Preferences.Instance.Level - 1].SetActive (true);

        enemiesList = GameObject.FindGameObjectsWithTag("NinjaAI");
        enemiesCount = enemiesList.Length;
        pnPleaseWait.SetActive(false);
        SabloSdk.Instance.LogScreen("Level : " + Preferences.Instance.Level);
        SabloSdk.Instance.HideBanner();
    }

    /// <summary>
    /// Runs before Start, so SabloSdk sequence 1 is requested as the scene loads.
    /// </summary>
    void Awake ()
    {
        SabloSdk.Instance.ShowSequence(1);
    }
    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (async != null)
        {
            LoadingBar.fillAmount = async.progress;
        }

        // Single-player loss: the scene name ends with "y" and Player health is zero or less;
        // isDead limits this to one call.
        if (Application.loadedLevelName.EndsWith("y") && player.GetComponent<Player>().health <= 0 && isDead)
        {
            GameOverFunc();
            isDead = false;
            Debug.Log("Dying");
        }
        else if (player != null && Application.loadedLevelName.EndsWith("r)") && !player.GetComponent<Hero_Network>().isAlive && isDead)
        {
            {
                // Stats are stored before GameOverFunc so that its panel shows them. Example:
                // Highest_Height 40 and a climb of 55 give Last_Height 55 and Highest_Height 55,
                // and Life_Height grows by 55.
                Preferences.Instance.Loose++;
                Preferences.Instance.Last_Height = player.GetComponent<Hero_Network>().Climbed_Height;
                if (Preferences.Instance.Highest_Height < player.GetComponent<Hero_Network>().Climbed_Height)
                {
                    Preferences.Instance.Highest_Height = player.GetComponent<Hero_Network>().Climbed_Height;
                }
                Preferences.Instance.Life_Height += player.GetComponent<Hero_Network>().Climbed_Height;
                PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.Disconnect();

                GameOverFunc();
                isDead = false;
                LCScore = false;
            }
        }

        if (enemiesCount <= 0 && !onceLevel)
        {
            onceLevel = true;
            levelComplete();
        }
    }

	public void btn_Back(){
		Application.LoadLevel ("MainMenu");
	}

	public void btn_Next(){
        // Level stops at 5, the last mission, so Next on it replays it.
        if (Preferences.Instance.Level < 5)
        {
            Preferences.Instance.Level++;
        }
        pnPleaseWait.SetActive(true);
        StartCoroutine(LoadLevel());
	}

    /// <summary>
    /// In multiplayer this leaves the network and runs levelComplete before MainMenu loads; keeping
    /// the operation in async lets Update drive the loading bar.
    /// </summary>
    IEnumerator lateAdMenu()
    {
        if (Application.loadedLevelName.EndsWith("r)"))
        {
            PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
            levelComplete();
            async = Application.LoadLevelAsync("MainMenu");
        }
        else
        {
            async = Application.LoadLevelAsync("MainMenu");
        }
        yield return async;
    }

    public void btn_MainMenu()
    {
        pnPleaseWait.SetActive(true);
        StartCoroutine(lateAdMenu());
    }

    public void btn_Replay()
    {
        pnPleaseWait.SetActive(true);
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// Freezes play until btn_resume sets timeScale back to 1.
    /// </summary>
    public void btn_pause()
    {
        SabloSdk.Instance.ShowBanner();
        SabloSdk.Instance.ShowSequence(2);
        pausePanel.SetActive(true);
		Time.timeScale = 0;
    }

    public void btn_resume()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        SabloSdk.Instance.HideBanner();
    }

    /// <summary>
    /// Only multiplayer fills the game-over stat texts. timeScale 0 holds the game until a button
    /// loads a scene.
    /// </summary>
    public void GameOverFunc()
    {
        if (Application.loadedLevelName.EndsWith("r)"))
        {
            GO_Looses.text = "Loose : " + Preferences.Instance.Loose;
            GO_Wins.text = "Wins : " + Preferences.Instance.Wins;
            GO_Life_Height.text = "Lifetime Height : " + Preferences.Instance.Life_Height;
            GO_Highest_Height.text = "Hightest Height : " + Preferences.Instance.Highest_Height;
            GO_Last_Height.text = "Last Height : " + Preferences.Instance.Last_Height;
        }
        StartCoroutine(waitlevelComplete());
        GameOver.SetActive(true);
        SabloSdk.Instance.ShowBanner();
        SabloSdk.Instance.ShowSequence(2);
        Time.timeScale = 0;
    }

    public void levelComplete()
    {
        StartCoroutine(waitlevelComplete());
		// Unlocks the next level only when the one just won is the highest unlocked, up to 7:
		// winning Level 3 with LevelUnlock 3 makes it 4, while replaying Level 2 changes nothing.
		if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.LevelUnlock < 7)
        {
            Preferences.Instance.LevelUnlock++;
		}
        if (Application.loadedLevelName.EndsWith("r)"))
        {
            // levelComplete also runs from the main-menu button, so the win is recorded only once
            // per scene, and never after a loss.
            if (LCScore)
            {
                Preferences.Instance.Wins++;
                Preferences.Instance.Last_Height = player.GetComponent<Hero_Network>().Climbed_Height;
                if (Preferences.Instance.Highest_Height < player.GetComponent<Hero_Network>().Climbed_Height)
                {
                    Preferences.Instance.Highest_Height = player.GetComponent<Hero_Network>().Climbed_Height;
                }
                Preferences.Instance.Life_Height += player.GetComponent<Hero_Network>().Climbed_Height;
                LCScore = false;
            }
            LC_Life_Height.text = "Lifetime Height : " + Preferences.Instance.Life_Height;
            LC_Highest_Height.text = "Hightest Height : " + Preferences.Instance.Highest_Height;
            LC_Last_Height.text = "Last Height : " + Preferences.Instance.Last_Height;
            LC_Wins.text = "Wins : " + Preferences.Instance.Wins;
            LC_Looses.text = "Loose : " + Preferences.Instance.Loose;
            PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
            LevelComplete.SetActive(true);
        }
        else {
		LevelComplete.SetActive(true);
        }
        SabloSdk.Instance.ShowBanner();
        Time.timeScale = 0;
    }

    IEnumerator waitlevelComplete()
    {
        yield return new WaitForSeconds(2);
    }
    public void MoreFun()
    {
        
    }

    public void RateUS()
    {
        
    }

    /// <summary>
    /// Reloads the scene for the current mode; Start then reads Level to choose the level object.
    /// </summary>
    IEnumerator LoadLevel ()
    {
        if (Application.loadedLevelName.EndsWith("r)"))
        {
            PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
            async = Application.LoadLevelAsync("GamePlay(Multiplayer)");
        }

        else
        {
            async = Application.LoadLevelAsync("GamePlay");
        }
        yield return async;    
    }

    /// <summary>
    /// Sending the app to the background in multiplayer takes the player out of the network
    /// session.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && Application.loadedLevelName.EndsWith("r)"))
        {
            PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
        }
    }

    void OnApplicationQuit()
    {
        // Removes the name that MainMenuScript.MultiPlayer stored, so it is not kept between runs.
        PlayerPrefs.DeleteKey("UserName");

    }
}
