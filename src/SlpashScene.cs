using UnityEngine;
using UnityEngine.SceneManagement;

public class SlpashScene : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Leaves for the main menu on the first frame. The MainMenu scene must be in the build.
        Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
