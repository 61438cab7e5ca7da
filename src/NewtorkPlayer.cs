/*
 * Enables HeroCamera only on the instance whose Photon view this client owns, so remote players'
 * copies leave it unchanged.
 */
using UnityEngine;

public class NewtorkPlayer : Photon.MonoBehaviour
{
    private Vector3 correctPlayerPos = Vector3.zero;
    private Quaternion correctPlayerRot = Quaternion.identity;
    AnimatorStateInfo st;

    void Start()
    {
        if(photonView.isMine)
        {
            GetComponent<HeroCamera>().enabled = true;
        }
    }
}
