using UnityEngine;

/// <summary>
/// Walks the single-player hero by the joystick axes while alive; isAlive ends once the hero's
/// health is gone.
/// </summary>
public class HeroCtrl : MonoBehaviour {

	public bool isAlive = true;
	public float walkSpeed = 3;

	Player player;

	void Start () {
		player = GetComponent<Player>();
	}

	void Update () {
		if (player.health <= 0) {
			isAlive = false;
		}
		if (isAlive) {
			transform.position += new Vector3(JoystickGetAxis.horizontal, 0, JoystickGetAxis.vertical) * walkSpeed * Time.deltaTime;
		}
	}
}
