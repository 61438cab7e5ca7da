using UnityEngine;

/// <summary>
/// Keeps the camera tagged MainCamera at a fixed offset from this hero.
/// </summary>
public class HeroCamera : MonoBehaviour {

	public Vector3 offset = new Vector3(0, 3, -6);

	Transform mainCamera;

	void LateUpdate () {
		if (mainCamera == null) {
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		}
		mainCamera.position = transform.position + offset;
	}
}
