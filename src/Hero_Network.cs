using UnityEngine;

/// <summary>
/// Alive state and climbed height of a networked hero. Climbed_Height is the highest whole number
/// of units the hero has risen above where it spawned.
/// </summary>
public class Hero_Network : MonoBehaviour {

	public bool isAlive = true;
	public int Climbed_Height;

	Player player;
	float spawnHeight;

	void Start () {
		player = GetComponent<Player>();
		spawnHeight = transform.position.y;
	}

	void Update () {
		if (player.health <= 0) {
			isAlive = false;
		}
		int height = (int)(transform.position.y - spawnHeight);
		if (height > Climbed_Height) {
			Climbed_Height = height;
		}
	}
}
