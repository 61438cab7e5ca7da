using UnityEngine;

/// <summary>
/// PName is the name of this view's owner. The own copy names its owner from the saved
/// "UserName", or the device model when none was typed, so the other device can show it.
/// </summary>
public class ShowInfoOfPlayer : Photon.MonoBehaviour {

	public string PName { get { return photonView.owner.name; } }

	void Start () {
		if (photonView.isMine) {
			string userName = PlayerPrefs.GetString("UserName");
			photonView.owner.name = userName == string.Empty ? SystemInfo.deviceModel : userName;
		}
	}
}
