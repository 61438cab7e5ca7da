/*
 * Connects to Photon, puts this client into a room of at most two players, spawns its networked
 * ninja at one of two spawn points and runs the waiting screen. Start connects, and the connection
 * callbacks join a random room or, when none is found, create one and set PlayerNum to 2.
 * OnJoinedRoom reads PlayerNum to pick the spawn point. Once the room holds two players, whether
 * by this client joining or the other one arriving, Wait hides the waiting panel and sets
 * GamePlay. From then on, Update ends the level if the player count drops below two.
 */
using DarkArtsStudios.ScreenshotCreator.Runtime;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkScript : Photon.PunBehaviour
{
    public Transform SpawnPoint1;
    public Transform SpawnPoint2;
    public GameObject WaitingPanel;
    bool GamePlay;
    public GameManager GM;
    public Image  Player2Image;
    public Sprite[] PSpirite;
    public Text[] DeviceName;
    public GameObject HudSys;

    public Transform TargetPlayer;
    public PhotonView[] PUNPlayer;

    /// <summary>
    /// 1 spawns at SpawnPoint1 and 2 at SpawnPoint2. Each match starts at 1; creating a room sets 2.
    /// </summary>
    public static int PlayerNum = 1;
    //Connect with Photon Network
    void Start()
    {
        // Resetting the static here keeps a value left by an earlier match from choosing the wrong
        // spawn point.
        PlayerNum = 1;
        PhotonNetwork.ConnectUsingSettings("v0.1");
        if (PlayerPrefs.GetString("UserName") == string.Empty)
        {
            DeviceName[0].text = SystemInfo.deviceModel;
        }else
        {
            DeviceName[0].text = PlayerPrefs.GetString("UserName");
        }
    }
    void OnJoinedLobby()
    {
        RoomOptions roomOptions = new RoomOptions()
        {
            IsVisible = false,
            MaxPlayers = 2
        };
        // A fixed name with a hidden room means clients reaching this callback meet in the same
        // room, capped at two players.
        PhotonNetwork.JoinOrCreateRoom("NR", roomOptions, TypedLobby.Default);
    }
    void OnJoinedRoom()
    {
        // PlayerNum is 2 only for a client that created its own room after a failed random join,
        // so that client spawns at SpawnPoint2.
        if (PlayerNum == 1)
        {
            PhotonNetwork.Instantiate("_Ninja_Custom", SpawnPoint1.position, Quaternion.identity, 0);
            HudSys.SetActive(true);
        }
        else if (PlayerNum == 2)
        {
            PhotonNetwork.Instantiate("_Ninja_Custom", SpawnPoint2.position, Quaternion.identity, 0);
            HudSys.SetActive(true);
        }

        if (PhotonNetwork.playerList.Length == 1)
        {
            Debug.Log("Now start to Play with " + PhotonNetwork.playerList.Length + " Players On JoinedRoom");
        }

        if (PhotonNetwork.playerList.Length == 2)
        {
            // The second client to join starts the countdown here, while the first client starts
            // it from OnPhotonPlayerConnected.
            StartCoroutine(Wait());
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        WaitingPanel.SetActive(false);
        GamePlay = true;
        Debug.Log("Now start to Play with " + PhotonNetwork.playerList.Length + " Players On JoinedRoom");
    }
    void Update()
    {
        // Every PhotonView is searched each frame, and only views with ID 1001 or 2001 are checked
        // for an owner.
        PUNPlayer = FindObjectsOfType(typeof(PhotonView)) as PhotonView[];
        for (int i = 0; i <= PUNPlayer.Length - 1; ++i)
        {
            if (PUNPlayer[i].viewID == 1001 || PUNPlayer[i].viewID == 2001)
            {
                if (PUNPlayer[i].isMine == false)
                {//Other player
                    // A matching view owned by another client becomes TargetPlayer, and its PName
                    // fills the second name label.
                    TargetPlayer = PUNPlayer[i].GetComponentInChildren<Transform>();
                    DeviceName[1].text = TargetPlayer.GetComponent<ShowInfoOfPlayer>().PName;
                }
            }
        }
        // GamePlay gates this check, so a lone player waiting for an opponent does not complete
        // the level.
        if (PhotonNetwork.playerList.Length < 2 && GamePlay)
        {
            GM.levelComplete();
        }
    }
    void LateUpdate()
    {
        if (PhotonNetwork.playerList.Length < 2)
        {
            // While a player is missing, a call is queued every frame, so the opponent picture
            // keeps cycling until the second player arrives.
            Invoke("ShuffleImage", 0.5f);
        }
    }
    void ShuffleImage()
    {
        int i;
        // The integer overload excludes the upper bound, so i is a valid index into a non-empty
        // array.
        i = Random.Range(0, PSpirite.Length);
        Player2Image.sprite = PSpirite[i];
    }
    #region Event
    public virtual void OnConnectedToMaster()
    {
        Debug.Log("OnConnectedToMaster() was called by PUN. Now this client is connected and could join a room. Calling: PhotonNetwork.JoinRandomRoom();");
        PhotonNetwork.JoinRandomRoom();
    }
    public virtual void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnPhotonRandomJoinFailed() was called by PUN. No random room available, so we create one. Calling: PhotonNetwork.CreateRoom(null, new RoomOptions() {maxPlayers = 4}, null);");
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = 2;
        PhotonNetwork.CreateRoom(null, roomOptions, null);
        // Set after CreateRoom so the OnJoinedRoom callback that follows spawns this player at
        // SpawnPoint2.
        PlayerNum = 2;
    }
    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.LogError("Cause: " + cause);
    }
    void OnPhotonJoinRoomFailed()
    {
        // A failed named join falls back to the random-join path.
        PhotonNetwork.JoinRandomRoom();
    }
    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log("Now start have fun");

        if (PhotonNetwork.playerList.Length == 1)
        {
            Debug.Log("Now start to Play 1");
        }
        if (PhotonNetwork.playerList.Length == 2)
        {
            StartCoroutine(Wait());
            Debug.Log("Now start to Play");
        }
    }
    #endregion
}
