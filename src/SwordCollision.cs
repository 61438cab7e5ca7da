/*
 * Deals damage by message to whatever enters the trigger tagged with the configured tag or that
 * tag plus "Bones".
 */
using UnityEngine;

public class SwordCollision : MonoBehaviour {

    public float damage = 10;
    /// <summary>
    /// Hides the inherited Component.tag; matching uses this value, not the sword's own tag.
    /// </summary>
    public string tag = "Player";
	void Start () {
	
	}
	


	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // The target's body parts count too: a sword aimed at "Player" also hits "PlayerBones".
        if (other.gameObject.CompareTag(tag) || other.gameObject.CompareTag(tag + "Bones"))
        {
            Debug.Log(other.gameObject.name);

            if (other.gameObject.CompareTag("PlayerBones"))
            {
                // Bone hits are redirected to the object in GameManager.player, so damage reaches
                // its ApplyDamage.
                GameManager.player.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                other.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
