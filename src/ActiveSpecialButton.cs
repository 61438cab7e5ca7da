/*
 * Shows btnActive and hides btnDisabled once at Start when the saved level has reached
 * activeInLevel, otherwise the reverse.
 */
using UnityEngine;

public class ActiveSpecialButton : MonoBehaviour {

	public GameObject btnActive;
	public GameObject btnDisabled;
	public int activeInLevel = 1;

    void Start () {
		
		if(Preferences.Instance.Level >= activeInLevel){
			btnActive.SetActive(true);
			btnDisabled.SetActive(false);
		}else{
			btnActive.SetActive(false);
			btnDisabled.SetActive(true);
		}
	}
}
