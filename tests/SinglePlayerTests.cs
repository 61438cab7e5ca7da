/*
 * Plays single-player levels: level selection and its locks, the typed mission intro, sword combat
 * between the hero and the ninjas, level complete and game over, pause, and joystick walking.
 * PlayLevel from the base class sets the level and the unlocked count, then closes the story so
 * the HUD shows. System.Numerics is aliased so that an enemy's facing can be computed from its
 * rotation.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Numerics = System.Numerics;

public class SinglePlayerTests : GameTest
{
    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndBackCountsAVisit()
    {
        // With two levels unlocked, Level1 and Level2 are enabled and show no lock, while Level3
        // is disabled and shows the lock sprite.
        Preferences.Instance.LevelUnlock = 2;
        Program.Begin();
        Run("click SinglePlayer", "wait 0.1");
        Assert.True(Get<Button>("Level2").enabled && !Get<Button>("Level3").enabled);
        Assert.False(Get("Level1").transform.FindChild("lock").gameObject.activeSelf);
        Assert.Equal("lock", Get("Level3").transform.FindChild("lock").GetComponent<Image>().sprite.name);
        Run("click btn_back", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The Begin visit and the return from level selection each count as a visit, so the
        // counter goes from 0 to 2.
        Assert.Equal(2, Preferences.Instance.RateUs);
    }

    [Fact]
    public void SelectedLevelLoadsAfterTheWaitWithItsEnemyCounted()
    {
        Program.Begin();
        // The bar is taken from the LevelSelection scene; GamePlay is still not loaded at 2.4 s
        // but has loaded by 2.9 s, with Level1 active and one enemy counted.
        Run("click SinglePlayer", "wait 0.1", "click SelectLevelPress 1");
        var bar = Get<Image>("LoadingBar");
        Assert.True(Get("PleaseWait").activeSelf);
        Run("wait 2.4");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Run("wait 0.5");
        Assert.True(bar.fillAmount > 0);
        Assert.True(Get("Level1").activeSelf);
        Assert.Equal(1, Get<GameManager>("GameManager").enemiesCount);
    }

    [Fact]
    public void MissionIntroTypesTheStoryThenShowsTheHud()
    {
        Program.Begin();
        Engine.Load("GamePlay");
        Run("wait 1");
        Assert.Equal("MISSION 01", Get<Text>("TxtLevel").text);
        var story = "Follow the path and climb up the tower to Clear Level.";
        Assert.InRange(Get<Text>("TxtStory").text.Length, 1, 10);
        // The argument order checks that the full story begins with the 1 to 10 characters typed
        // in the first second.
        Assert.StartsWith(Get<Text>("TxtStory").text, story);
        // The loop waits up to 200 * 0.1 = 20 s for the story to finish typing. The panel must
        // then stay at least 4.8 s and close within another 0.4 s, which shows the HUD.
        for (int i = 0; i < 200 && Get<Text>("TxtStory").text != story; i++) Run("wait 0.1");
        Run("wait 4.8");
        Assert.True(Get("StoryPanel").activeSelf);
        Run("wait 0.4");
        Assert.True(!Get("StoryPanel").activeSelf && Get("HUD").activeSelf);
    }

    [Theory]
    [InlineData(2, false, 100)]
    [InlineData(5, true, 700)]
    public void LevelSwitchesOnItsEnemiesSpecialButtonAndHealth(int level, bool special, float health)
    {
        // The two cases give level 2 two enemies, 100 health and no special button, and level 5
        // five enemies, 700 health, the special button and ironMan2; the slider's maximum matches
        // the health.
        PlayLevel(level);
        Assert.True(!Get("StoryPanel").activeSelf && Get("HUD").activeSelf);
        Assert.True(Get("Level" + level).activeSelf);
        Assert.Equal(level, Get<GameManager>("GameManager").enemiesCount);
        Assert.Equal(level == 5, Get("ironMan2").activeSelf);
        Assert.Equal(special, Get("BtnSpecial").activeSelf);
        Assert.Equal(!special, Get("BtnSpecialDisabled").activeSelf);
        Assert.Equal(health, Get<Player>("Hero").health);
        Assert.Equal(health, Get<Slider>("SliderHealth").maxValue);
    }

    [Fact]
    public void SwordHitsHurtThenKillAnEnemy()
    {
        PlayLevel(2);
        var ninja = Get<NinjaAI>("Ninja1");
        var p = ninja.transform.position;
        // The hero stands 2 units short of the ninja along z. The first sword touch leaves 65
        // health and plays getHit, and three touches kill the ninja, dropping the count from 2 to
        // 1.
        Run($"move Hero {p.x} 0 {p.z - 2}", "wait 0.1", "touch HeroSword Ninja1");
        Assert.Equal(65, ninja.health);
        Assert.Equal("getHit", ninja.GetComponent<Animation>().clip.name);
        Run("touch HeroSword Ninja1", "touch HeroSword Ninja1");
        Assert.False(ninja.isAlive);
        Assert.Equal("death", ninja.GetComponent<Animation>().clip.name);
        Assert.Equal(1, Get<GameManager>("GameManager").enemiesCount);
        // The dead ninja is removed between 2.9 and 3.1 s, and the level isn't complete while
        // Ninja2 lives.
        Run("wait 2.9");
        Assert.True(ninja != null);
        Run("wait 0.2");
        Assert.True(ninja == null);
        Assert.False(Get("LevelComplete").activeSelf);
    }

    [Theory]
    [InlineData(1, 1, 2, 2)]
    [InlineData(1, 3, 3, 2)]
    [InlineData(5, 5, 6, 5)]
    public void LastEnemyCompletesTheLevelAndNextLoadsTheFollowingMission(int level, int unlocked, int unlockedAfter, int next)
    {
        PlayLevel(level, unlocked);
        // Three touches on each ninja clear the level. The unlocked count becomes the larger of
        // the old count and level + 1, so (1,1) gives 2, (1,3) keeps 3 and (5,5) gives 6. Next
        // after level 5 replays level 5.
        for (int k = 1; k <= level; k++) Run(Enumerable.Repeat("touch HeroSword Ninja" + k, 3).ToArray());
        Run("wait 1");
        Assert.True(Get("LevelComplete").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(unlockedAfter, Preferences.Instance.LevelUnlock);
        Run("click btn_Next", "wait 0.3");
        Assert.Equal(next, Preferences.Instance.Level);
        Assert.Equal("MISSION 0" + next, Get<Text>("TxtLevel").text);
        Assert.Equal(next, Get<GameManager>("GameManager").enemiesCount);
    }

    [Fact]
    public void EnemySwordHurtsTheHeroAndGameOverComesOnce()
    {
        PlayLevel(1);
        Run("touch Ninja1Sword Hero");
        // A touch on the hero or on a collider tagged PlayerBones takes 10 health each time, so
        // health goes 100 to 90 to 80.
        Assert.Equal(90, Get<Player>("Hero").health, 1);
        new GameObject("HeroBone") { tag = "PlayerBones" }.AddComponent<Collider>();
        Run("touch Ninja1Sword HeroBone");
        Assert.Equal(80, Get<Player>("Hero").health, 1);
        Assert.True(Get<Image>("bloodSprite").enabled);
        Run("wait 0.6");
        Assert.False(Get<Image>("bloodSprite").enabled);
        // The range leaves out exactly 80 after 0.6 s, so the slider trails the health value
        // instead of copying it.
        Assert.InRange(Get<Slider>("SliderHealth").value, 80.3f, 81);
        Run("touch Hero DeathZone", "wait 0.5");
        Assert.True(Get("GameOver").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // "Dying" must be printed exactly once, so game over is handled only once.
        Assert.Single(output.ToString().Split('\n'), line => line.Trim() == "Dying");
        Run("click btn_Replay", "wait 0.3");
        Assert.True(Time.timeScale == 1 && !Get("GameOver").activeSelf);
        Run("click btn_MainMenu", "wait 0.3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EnemiesTurnToTheHeroChaseAndAttackInRange()
    {
        PlayLevel(1);
        var ninja = Get("Ninja1");
        var before = Vector3.Distance(ninja.transform.position, Vector3.zero);
        Run("wait 1");
        var p = ninja.transform.position;
        // The ninja closes about 2 units on the hero at the origin in one second; precision 1
        // compares to one decimal place.
        Assert.Equal(before - 2, Vector3.Distance(p, Vector3.zero), 1);
        var q = ninja.transform.rotation;
        var facing = Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, new Numerics.Quaternion(q.x, q.y, q.z, q.w));
        // Rotating +Z by the ninja's rotation gives its facing, and a dot product above 0.95 with
        // the flat direction to the origin means it is within about 18 degrees of facing the hero.
        Assert.True(Numerics.Vector3.Dot(facing, Numerics.Vector3.Normalize(new Numerics.Vector3(-p.x, 0, -p.z))) > 0.95f);
        Run($"move Hero {p.x} 0 {p.z - 2}", "wait 1.5");
        Assert.True(ninja.GetComponent<NinjaAI>().isAttack);
        Assert.Equal("attack", ninja.GetComponent<Animation>().clip.name);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndBackReturnsToTheMenu()
    {
        PlayLevel(1);
        Run("click btn_pause");
        Assert.True(Time.timeScale == 0 && Get("Pause").activeSelf);
        Run("click btn_resume");
        Assert.True(Time.timeScale == 1 && !Get("Pause").activeSelf);
        Run("click btn_Back", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void JoystickAxesWalkTheHeroAndTheCameraFollows()
    {
        PlayLevel(1);
        // One second at full horizontal axis puts the hero between x 2.5 and 3.5. After the axis
        // is released and 0.1 s has passed, it stays put, with the camera held at an offset of (0,
        // 3, -6).
        Run("axis 1 0", "wait 1");
        Assert.InRange(Get("Hero").transform.position.x, 2.5f, 3.5f);
        Run("axis 0 0", "wait 0.1");
        var stopped = Get("Hero").transform.position;
        Run("wait 1");
        Assert.Equal(stopped, Get("Hero").transform.position);
        Assert.Equal(stopped + new Vector3(0, 3, -6), Get("Main Camera").transform.position);
    }
}
