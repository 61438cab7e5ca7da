/*
 * Points the HUD at the other networked player. Start scans every PhotonView for view ID 1001 or
 * 2001, gives the local match to the HUD as its local player, and sets a non-local match as the
 * first HUD entry's target, with targetTexture as its icon.
 */
using UnityEngine;

public class HudGamePlay : Photon.MonoBehaviour {
    public bl_HudManager blHudManager;
    public Texture2D targetTexture;
    public Transform targets;
    public string[] names;
    public Transform TargetPlayer;
    public PhotonView[] PUNPlayer;
    void Start()
    {
        PUNPlayer = FindObjectsOfType(typeof(PhotonView)) as PhotonView[];

        for (int i = 0; i <= PUNPlayer.Length-1; i++)
        {
            if (PUNPlayer[i].viewID == 1001 || PUNPlayer[i].viewID == 2001)
            {
                if (PUNPlayer[i].isMine)
                {
                    // GetComponentInChildren checks the object itself first, so this is the view's
                    // own transform. If several views match, the last one found wins.
                    TargetPlayer = PUNPlayer[i].GetComponentInChildren<Transform>();
                }
            }
            if (PUNPlayer[i].viewID == 1001 || PUNPlayer[i].viewID == 2001)
            {

                if (!PUNPlayer[i].isMine)
                {
                    targets = PUNPlayer[i].GetComponentInChildren<Transform>();
                }
            }
        }
        blHudManager = FindObjectOfType<bl_HudManager>();
        blHudManager.LocalPlayer = TargetPlayer;
        blHudManager.Huds[0].m_Icon = targetTexture;
        blHudManager.Huds[0].m_Target = targets;

    }
    void Update()
    {
    }
}
