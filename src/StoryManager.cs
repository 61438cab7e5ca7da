/*
 * Sets up the mission intro on load: it resumes time and audio, then shows the mission number and
 * the story text for the saved level. Closing the panel, by button or on disable, reveals the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour {

	public GameObject panelStory;
	public Text txtLevel;
	public Text txtStory;
	public GameObject hudSystem;

	string[] story = {"Follow the path and climb up the tower to Clear Level.","Hey great you have a sword, Barbarians are controled magically by Tower magician, he is on top roof ","Your mission on third tower, there is bad king on top floor, He is angrily waiting to defeat you, Its challenge!",
		"Defeat the kings master and his warriors by your strong skills attack",
		"THE LAST MISSION, CHALLENGE CHALLENGE AND JUST CHALLENGE!!!"};

	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		AudioListener.pause = false;

		// Level 3 displays "MISSION 03".
		txtLevel.text = "MISSION 0" + Preferences.Instance.Level.ToString();
		// Level 1 reads story[0]; only levels 1 to 5 have text.
		txtStory.text = story [Preferences.Instance.Level -1];
		txtStory.gameObject.SetActive(true);
	}

	public void btnCloseStory(){

		panelStory.SetActive(false);
		hudSystem.SetActive(true);
	}

	void OnDisable(){
	
		// Disabling this component also swaps the story panel for the HUD.
		btnCloseStory ();
	}
}
