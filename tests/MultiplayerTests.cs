/*
 * Plays network matches against PhotonNetwork's simulated second device: the join, leave,
 * background and quit commands drive that device and the app's lifecycle. StartMatch types a name
 * and picks multiplayer, and Copy finds a networked copy by owner. The tests check view IDs, spawn
 * points, HUD wiring, the stored win and loss records, and that the room is left before a scene
 * loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests : GameTest
{
    /// <summary>
    /// Each PhotonNetwork callback arrives one frame after its call, so the 0.3 s wait lets
    /// connecting and the room join chain through. On a fresh run no room exists, so the random
    /// join fails and this device opens the room.
    /// </summary>
    static void StartMatch(string name)
    {
        Program.Begin();
        Run("click btn_Play", "text TxtName " + name, "click MultiPlayer", "wait 0.3");
    }

    /// <summary>
    /// Single throws unless exactly one copy matches, so each call also checks that one copy per
    /// side exists.
    /// </summary>
    static PhotonView Copy(bool mine) =>
        Object.FindObjectsOfType(typeof(PhotonView)).Cast<PhotonView>().Single(view => view.isMine == mine);

    [Fact]
    public void RoomCreatorSpawnsAtSpawnPoint2AndWaitsWithShufflingPictures()
    {
        StartMatch("Kira");
        Assert.Equal("Kira", PlayerPrefs.GetString("UserName"));
        Assert.True(Handheld.activityIndicatorRunning);
        var mine = Copy(true);
        // This device is actor 1 in the new room, and 1 * 1000 + its first view gives 1001.
        Assert.Equal(1001, mine.viewID);
        Assert.Equal(Get("SpawnPoint2").transform.position, mine.transform.position);
        Assert.True(Get("HudSys").activeSelf);
        Assert.Equal("Kira", Get<Text>("DeviceName1").text);
        var pictures = new HashSet<string>();
        // Thirty samples at 0.1 s intervals must show more than two distinct sprite names; a
        // missing sprite counts as null.
        for (int i = 0; i < 30; i++)
        {
            Run("wait 0.1");
            pictures.Add(Get<Image>("Player2Image").sprite?.name);
        }
        Assert.True(pictures.Count > 2);
    }

    [Fact]
    public void OpponentJoiningShowsItsNameAndStartsTheMatch()
    {
        StartMatch("Kira");
        // The room has space, so Ren becomes actor 2 and its copy spawns at once with view 2 *
        // 1000 + 1 = 2001.
        Run("join Ren");
        var theirs = Copy(false);
        Assert.Equal(2001, theirs.viewID);
        Run("wait 1.9");
        Assert.Equal("Ren", Get<Text>("DeviceName2").text);
        Assert.True(Get("WaitingPanel").activeSelf);
        Run("wait 0.3");
        Assert.False(Get("WaitingPanel").activeSelf);
        Assert.True(Copy(true).GetComponent<HeroCamera>().enabled && !theirs.GetComponent<HeroCamera>().enabled);
    }

    [Fact]
    public void JoinerOfAWaitingRoomSpawnsAtSpawnPoint1AndMarksTheOpponent()
    {
        StartMatch("Kira");
        // Going back to the menu leaves the room and removes it now that it is empty. Ren then
        // finds no room and opens one of two as actor 1. The random join finds that room, so this
        // device is actor 2 with view 2001, and Ren's copy spawns after OnJoinedRoom.
        Run("click btn_MainMenu", "wait 0.3", "join Ren", "click btn_Play", "click MultiPlayer", "wait 0.3");
        var mine = Copy(true);
        Assert.Equal(2001, mine.viewID);
        Assert.Equal(Get("SpawnPoint1").transform.position, mine.transform.position);
        Assert.Equal(SystemInfo.deviceModel, Get<Text>("DeviceName1").text);
        var hud = Get<bl_HudManager>("HudSys");
        Assert.Same(mine.transform, hud.LocalPlayer);
        Assert.Same(Copy(false).transform, hud.Huds[0].m_Target);
        Run("wait 2");
        Assert.False(Get("WaitingPanel").activeSelf);
    }

    [Theory]
    [InlineData(3, 7)]
    [InlineData(10, 10)]
    public void OpponentLeavingWinsOnceAndRecordsTheHeights(int highestBefore, int highestAfter)
    {
        Preferences.Instance.Highest_Height = highestBefore;
        Preferences.Instance.Life_Height = 5;
        Preferences.Instance.Last_Height = 2;
        StartMatch("Kira");
        // Moving to height 7.5 records 7 as the last height. Lifetime height becomes 5 + 7 = 12,
        // and the highest rises from 3 to 7 but stays at 10 in the second case. The win is
        // recorded once, and playerList is empty because this device also left.
        Run("join Ren", "wait 2.2", "move _Ninja_Custom 3 7.5 0", "wait 0.1", "leave", "wait 0.5");
        Assert.Equal(1, Preferences.Instance.Wins);
        Assert.Equal(7, Preferences.Instance.Last_Height);
        Assert.Equal(highestAfter, Preferences.Instance.Highest_Height);
        Assert.Equal(12, Preferences.Instance.Life_Height);
        Assert.Empty(PhotonNetwork.playerList);
        Assert.True(Get("LevelComplete").activeSelf);
        Assert.Equal("Wins : 1", Get<Text>("LC_Wins").text);
        Assert.Equal("Lifetime Height : 12", Get<Text>("LC_Life_Height").text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OwnDeathLosesOnceLeavesTheRoomAndShowsTheStats(bool opponent)
    {
        StartMatch("Kira");
        if (opponent) Run("join Ren", "wait 2.2");
        // The death happens at height 4, so the last height and the lifetime height, which starts
        // at 0, are both 4; wins stay 0.
        Run("move _Ninja_Custom 3 4 0", "touch _Ninja_Custom DeathZone", "wait 0.5");
        Assert.Equal(1, Preferences.Instance.Loose);
        Assert.Equal(4, Preferences.Instance.Last_Height);
        Assert.Empty(PhotonNetwork.playerList);
        Assert.True(Get("GameOver").activeSelf);
        Assert.Equal("Loose : 1", Get<Text>("GO_Looses").text);
        Run("click btn_MainMenu", "wait 0.3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(0, Preferences.Instance.Wins);
        Assert.Equal(4, Preferences.Instance.Life_Height);
    }

    [Theory]
    [InlineData("click btn_MainMenu", "MainMenu")]
    [InlineData("click btn_Replay", "GamePlay(Multiplayer)")]
    public void MainMenuAndReplayLeaveTheRoomBeforeLoading(string command, string scene)
    {
        StartMatch("Kira");
        // Right after the click the room is already empty while NetworkScript still exists, so
        // leaving comes before the scene load, which has finished by 0.3 s.
        Run("join Ren", "wait 2.2", command);
        Assert.Empty(PhotonNetwork.playerList);
        Assert.True(Get("NetworkScript") != null);
        Run("wait 0.3");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void BackgroundLeavesTheRoomAndQuitForgetsTheName()
    {
        StartMatch("Kira");
        Run("background");
        Assert.Empty(PhotonNetwork.playerList);
        Run("quit");
        Assert.Equal("", PlayerPrefs.GetString("UserName"));
    }
}
