/*
 * Drives the Gameplay scene end to end through the inherited GameTest helpers. Each test reaches a
 * level from the menu with Play, which goes through ShowLevels, a level click and start, then
 * steps three frames and returns the Game_Controller singleton. Time moves only when a test calls
 * Frames or Wait, at 0.02 s a frame, so each timed assertion sits just past the delay the game is
 * expected to need. Guards are found by the Enemy tag and driven with SendMessage, and Kill checks
 * drops by counting what Engine.Objects gains. PlayerPrefs are set before Play when a test needs
 * an unlocked level or a saved weapon.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Gameplay scene's jobs, reached from the menu as a player does: Play, a mission, a level, start.</summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// The three frames after start let the Gameplay scene load and run its start-up before
    /// Game_Controller.Instance is read.
    /// </summary>
    static Game_Controller Play(int mission = 1, int level = 1)
    {
        ShowLevels(mission);
        Get<LevelSelectionUI>("LevelSelection").LevelClicked(level);
        Get<LevelSelectionUI>("LevelSelection").startClicked();
        Frames(3);
        return Game_Controller.Instance;
    }

    /// <summary>
    /// Tests index this array by position, so they rely on the scene order of tagged guards: in
    /// level 1 of mission 1 that is unarmed, knife-or-rod, pistol.
    /// </summary>
    static GameObject[] Guards() { return GameObject.FindGameObjectsWithTag("Enemy"); }

    // What a kill leaves behind: the name of the one object it adds, its drop.
    static string Kill(GameObject guard)
    {
        // Hit is delivered by SendMessage with no frame stepped, so the drop has to be created
        // during the message; Skip keeps only objects appended after the count, and Single fails
        // the test if there are none or more than one.
        int before = Engine.Objects.Count;
        guard.SendMessage("Hit");
        return Engine.Objects.Skip(before).Single().name;
    }

    [Fact]
    public void LevelStart_PlacesPlayerAndGuardsAndSetsTimers()
    {
        PlayerPrefs.SetInt("WeaponPicked", 1);
        var gc = Play();
        var level = gc.Levels[0];
        // The player starts at the level's first jail position, and the lock door object sits on
        // the level's LockPickUp_Door.
        Assert.Equal(level.PlayerInJail_Pos[0].transform.position, Obj("Player").transform.position);
        Assert.Equal(level.LockPickUp_Door.transform.position, Obj("Lock_D").transform.position);
        // GameUI_Texts[1] holds the one-based level number (see the mission 2 test), and T_E reads
        // 3 for this level.
        Assert.Equal("1", gc.GameUI_Texts[1].text);
        Assert.Equal("3", gc.T_E.text);
        var guards = Guards().Select(g => g.GetComponent<Enemy_Behaviour>()).ToArray();
        Assert.Equal(new[] { EnemyCommonBehaviour.State.Unarmed, EnemyCommonBehaviour.State.Knife_Or_Rod, EnemyCommonBehaviour.State.Pistol }, guards.Select(g => g.EnemyType));
        Assert.Equal(new[] { Enemy_Behaviour.Enemy_StartState.Idle, Enemy_Behaviour.Enemy_StartState.Walk2D, Enemy_Behaviour.Enemy_StartState.Idle }, guards.Select(g => g.StartState));
        // Only the walking guard gets destinations, the same points as the level's E_Pos[1].
        Assert.Equal(level.E_Pos[1].Move_Pos, guards[1].Enemy_Destinations);
        // Exactly the first guard is flagged First_Enemy.
        Assert.Equal(new[] { true, false, false }, guards.Select(g => g.First_Enemy));
        Assert.All(guards, g => Assert.True(g.Enemy_E.activeSelf));
        Assert.True(gc.WC_Btn.activeSelf && gc.TouchArea.activeSelf);
        Assert.True(SoundController.instance.GetComponent<AudioSource>().isPlaying);
        Assert.False(gc.TIP.activeSelf);
        // The tip appears only after a short delay; 0.3 s is enough, and by then the countdown
        // reads 119.
        Wait(0.3f);
        Assert.True(gc.TIP.activeSelf);
        Assert.Equal("119 Secs", gc.GameUI_Texts[3].text);
    }

    [Fact]
    public void LevelNumber_InMission2FollowsTheFirstFifteen()
    {
        // Progress is saved as mission_level, so "2_3" opens up to mission 2, level 3.
        PlayerPrefs.SetString("unlockedMissions", "2_3");
        var gc = Play(2, 3);
        // LevelNo is a zero-based index across missions: 15 levels of mission 1 plus level 3,
        // minus one, gives 17, and the display adds one for 18.
        Assert.Equal(17, gc.LevelNo);
        Assert.Equal("18", gc.GameUI_Texts[1].text);
    }

    [Fact]
    public void LevelTimer_AlertsGuardsUnder20SecondsAndFailsOnceAtZero()
    {
        var gc = Play();
        GameObject guard = Guards()[0], player = Obj("Player");
        // Distance before the alarm, to check below that the guard closes in once alerted.
        float distance = Vector3.Distance(guard.transform.position, player.transform.position);
        // The 95 s wait must not yet raise the alarm and the extra 6 s must, bracketing the
        // 20-second mark of this level's countdown.
        Wait(95);
        Assert.EndsWith(" Secs", gc.GameUI_Texts[3].text);
        Assert.False(gc.Alarm_Chk);
        Wait(6);
        Assert.True(gc.Alarm_Chk && gc.GameUI_Texts[3].GetComponent<Animator>().enabled && gc.GetComponent<AudioSource>().enabled);
        Assert.Equal("There is no place to Run!,All Guards are Alert,now", gc.GO_Msg.text);
        Assert.True(Vector3.Distance(guard.transform.position, player.transform.position) < distance);
        // 25 s more runs the countdown out: Lvl_Failed shows, time is frozen, and the failure is
        // logged once, not on every frame after zero.
        Wait(25);
        Assert.True(gc.Lvl_Failed.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Log.ToString().Split('\n'), l => l.Contains("GamePlay Failed Level : 1"));
    }

    [Fact]
    public void LockPickTimeout_FailsWithoutContinueAndHidesTheLock()
    {
        var gc = Play();
        // The lock minigame is opened directly rather than by reaching the door.
        Obj("Lock").SetActive(true);
        Wait(1.5f);
        // After 1.5 s the lock countdown shows 28 whole seconds.
        Assert.Equal("Remaining Time : 28", gc.Lock_Txt.text);
        // Running out the lock time marks the moving pin's lock as failed; no continue button is
        // offered for this failure, and about 2 s later the fail screen shows with the lock
        // hidden.
        Wait(30);
        Assert.True(gc.F_Lock.GetComponent<Moving_Pin>().False_Lock);
        Assert.All(gc.ContinueBtns, b => Assert.False(b.activeSelf));
        Wait(2.1f);
        Assert.True(gc.Lvl_Failed.activeSelf);
        Assert.False(Obj("Lock").activeSelf);
    }

    [Fact]
    public void BulletKillsGuard_CountsDropsAndHandsOutPasscodes()
    {
        var gc = Play();
        var guards = Guards();
        // The bullet prefab is spawned on the first guard and its collision handler called
        // directly with a Collision naming that guard.
        var bullet = (GameObject)Object.Instantiate(Scenes.Prefabs["Bullet"], guards[0].transform.position, Quaternion.identity);
        bullet.SendMessage("OnCollisionEnter", new Collision(guards[0]), SendMessageOptions.DontRequireReceiver);
        Frames(1);
        // Destroyed objects compare equal to null, so this checks the bullet removed itself within
        // the frame.
        Assert.True(bullet == null);
        // GameUI_Texts[0] shows 1 after the kill, and the cash drop lands one unit above the
        // guard's position.
        Assert.Equal("1", gc.GameUI_Texts[0].text);
        Assert.Equal(guards[0].transform.position + new Vector3(0, 1, 0), Obj("CashPickup(Clone)").transform.position);
        Wait(1.6f);
        // The body is destroyed after about 1.5 s.
        Assert.True(guards[0] == null);
        // Lock_Scene_Changer stays off after one kill; after the second, every passcode image
        // shows, the real code is among the first three texts, the last three repeat them, and
        // Lock_Scene_Changer turns on.
        Assert.False(gc.Lock_Scene_Changer.activeSelf);
        Kill(guards[1]);
        Assert.All(gc.Passcode_imgs, i => Assert.True(i.activeSelf));
        Assert.Contains(gc.PassCode.ToString(), gc.Passcode_Texts.Take(3).Select(t => t.text));
        Assert.Equal(gc.Passcode_Texts.Take(3).Select(t => t.text), gc.Passcode_Texts.Skip(3).Select(t => t.text));
        Assert.True(gc.Lock_Scene_Changer.activeSelf);
        // About 3 s later the tutorial's Panel3 shows and Tutorial_Shown is saved as 1.
        Wait(3.1f);
        Assert.True(Obj("Panel3").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_Shown"));
    }

    [Fact]
    public void Drops_FollowAttackTypeAndSavedWeapon_LastGuardDropsTheKey()
    {
        // Level 2 of mission 1 has four guards; the saved Weapon value changes what the first two
        // drop.
        PlayerPrefs.SetString("unlockedMissions", "1_2");
        PlayerPrefs.SetInt("Weapon", 2);
        Play(1, 2);
        // ToArray runs Kill on each guard in turn, so each count is taken just before that guard's
        // own Hit. With Weapon 2 the first two drop cash; in both runs the third drops a rifle and
        // the last the exit key.
        Assert.Equal(new[] { "CashPickup(Clone)", "CashPickup(Clone)", "RiflePickup(Clone)", "ExitKey(Clone)" }, Guards().Select(Kill).ToArray());
        // Back to the menu so Play can walk the same path again with the new weapon.
        Load(0);
        PlayerPrefs.SetInt("Weapon", 0);
        Play(1, 2);
        // With Weapon 0 the first two guards drop a bat and a pistol instead of cash.
        Assert.Equal(new[] { "BatPickup(Clone)", "PistolPickup(Clone)", "RiflePickup(Clone)", "ExitKey(Clone)" }, Guards().Select(Kill).ToArray());
    }

    [Fact]
    public void LevelComplete_ShowsResultsUnlocksNextLevelAndFreezesTime()
    {
        var gc = Play();
        // 114 s in, the results later report 114 Secs as the time taken.
        Wait(114);
        gc.Level_Complete();
        Assert.False(gc.Gameplay_Panel.activeSelf);
        // Completion first plays GC_Anim and the rate-us popup; the results panel comes about 8 s
        // later, with the animation and player hidden and exactly one GCA_Part shown.
        Assert.True(gc.GC_Anim.activeSelf && Active("RateUsPopUp"));
        Wait(8.1f);
        Assert.True(gc.Lvl_Completed.activeSelf);
        Assert.False(gc.GC_Anim.activeSelf || Obj("Player").activeSelf);
        Assert.Single(gc.GCA_Part, p => p.activeSelf);
        Assert.Equal("114 Secs", gc.T.text);
        Assert.False(gc.Lvl_Failed.activeSelf || Log.ToString().Contains("Failed"));
        // Accuracy is a whole percentage ending in %, expected between 70 and 89 for this run.
        Assert.InRange(int.Parse(gc.Acc.text.TrimEnd('%')), 70, 89);
        // Completing level 1 saves progress as 1_2, and time stays frozen on the results.
        Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CompletingLevel15_UnlocksMission2()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_15");
        // Finishing the last level of mission 1 rolls progress over to mission 2, level 1.
        Play(1, 15).Level_Complete();
        Wait(8.1f);
        Assert.Equal("2_1", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        var gc = Play();
        // Pausing hides the gameplay panel and sets timeScale to 0; resuming restores both.
        gc.Level_Paused();
        Assert.True(gc.Lvl_Paused.activeSelf && !gc.Gameplay_Panel.activeSelf && Time.timeScale == 0);
        gc.ResumeBtn();
        Assert.True(!gc.Lvl_Paused.activeSelf && gc.Gameplay_Panel.activeSelf && Time.timeScale == 1);
        // RestartBtn reloads scene 1 within two frames: the old controller is destroyed, so it
        // compares equal to null, and a new Instance exists.
        gc.RestartBtn();
        Frames(2);
        Assert.True(gc == null && Game_Controller.Instance != null && Application.loadedLevel == 1);
        // MenuBtn from the reloaded level returns to scene 0 with the main menu showing.
        Game_Controller.Instance.MenuBtn();
        Frames(2);
        Assert.True(Application.loadedLevel == 0 && Active("MainMenu"));
    }

    [Fact]
    public void FailAndContinue_By500CashGivesAtLeast100Seconds()
    {
        var gc = Play();
        // 124 s runs the countdown out. With no rewarded video ready, as GameTest sets it, only
        // the cash continue button is offered.
        Wait(124);
        Assert.True(gc.Lvl_Failed.activeSelf && gc.ContinueBtns[1].activeSelf && !gc.ContinueBtns[0].activeSelf);
        Assert.Equal("0", gc.Cash_Txt.text);
        // With 0 cash the continue is refused with a message, and the confirm button
        // ContinueBtns[2] stays hidden.
        gc.Cash_Continue_Btn();
        Assert.Equal("SORRY,NOT ENOUGH CASH!", gc.Msg_Txt.text);
        Assert.False(gc.ContinueBtns[2].activeSelf);
        // SetTotalCash adds to the total, so 0 becomes 600; the continue costs 500, leaving 100.
        Constants.SetTotalCash(600);
        gc.Cash_Continue_Btn();
        Assert.Equal("100", gc.Cash_Txt.text);
        Assert.True(gc.ContinueBtns[2].activeSelf);
        var look = Get<MouseLooking_TC>("Main Camera");
        // The camera is turned away so that Continue can be seen resetting it to originalRotation.
        look.rotationX = 40;
        Frames(1);
        gc.Continue();
        Assert.Equal(look.originalRotation, look.transform.localRotation);
        Assert.True(!gc.Lvl_Failed.activeSelf && gc.Gameplay_Panel.activeSelf && Time.timeScale == 1);
        // One frame after continuing, the countdown reads 99 Secs.
        Frames(1);
        Assert.Equal("99 Secs", gc.GameUI_Texts[3].text);
    }

    [Fact]
    public void Continue_ByVideoWhenAnAdIsReady()
    {
        // Set before Play so the failure screen offers the video continue instead of the cash one.
        IntegrationManager.Instance.RewardedVideoReady = true;
        var gc = Play();
        // Level_GameOver brings up the failure screen at once, without waiting out the timer.
        gc.Level_GameOver();
        Assert.True(gc.ContinueBtns[0].activeSelf && !gc.ContinueBtns[1].activeSelf);
        gc.Vid_Continue_Btn();
        // The video request is confirmed through the log, and the confirm button then shows.
        Assert.Contains("ShowUnityAds_RewardedVideo()", Log.ToString());
        Assert.True(gc.ContinueBtns[2].activeSelf);
    }

    [Fact]
    public void Joystick_WalksRunsAndCrawlsByPushStrength()
    {
        Play();
        var stick = Get<EasyJoystick>("Joystick");
        var player = Obj("Player");
        var body = player.GetComponent<Player_BehaviourController>();
        float z = player.transform.position.z;
        // A 0.4 push walks about one unit along z in 1 s, and the stealth bar fills to the push
        // strength.
        stick.Touch(new Vector2(0, 0.4f));
        Wait(1);
        Assert.Equal("Walk", body.Player_Anim.Trigger);
        Assert.InRange(player.transform.position.z - z, 0.95f, 1.05f);
        Assert.Equal(0.4f, Get<Image>("StealthBar").fillAmount);
        // A full push switches to Run.
        stick.Touch(new Vector2(0, 1));
        Frames(1);
        Assert.Equal("Run", body.Player_Anim.Trigger);
        // With Crawl_Check set, a 0.3 push crawls, and the animator speed follows the push, 0.3.
        body.Crawl_Check = true;
        stick.Touch(new Vector2(0, 0.3f));
        Frames(1);
        Assert.Equal("Crawl", body.Player_Anim.Trigger);
        Assert.Equal(0.3f, body.Player_Anim.speed, 3);
        // Releasing the stick returns to Idle.
        stick.Release();
        Frames(1);
        Assert.Equal("Idle", body.Player_Anim.Trigger);
    }

    [Fact]
    public void Joystick_TurnsRelativeToTheCameraAtMost15DegreesAFrame()
    {
        Play();
        // One frame of 90 on Mouse X is expected to turn the camera 90 degrees; the axis is then
        // zeroed so it stops turning.
        Input.SetAxis("Mouse X", 90);
        Frames(1);
        Input.SetAxis("Mouse X", 0);
        var player = Obj("Player");
        // Pushing right is taken relative to the camera, so the target heading is 90 + 90 = 180
        // degrees; turning 15 a frame gives 15 after one frame and 180 after 12 in all.
        Get<EasyJoystick>("Joystick").Touch(new Vector2(1, 0));
        Frames(1);
        Assert.Equal(15, player.transform.eulerAngles.y, 2);
        Frames(11);
        Assert.Equal(180, player.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void StealthBar_DrainsAfterReleaseToZero()
    {
        Play();
        var stick = Get<EasyJoystick>("Joystick");
        var bar = Get<Image>("StealthBar");
        // A 0.35 push for two frames fills the bar to about 0.35.
        stick.Touch(new Vector2(0, 0.35f));
        Frames(2);
        // After release the bar drains: between 0.1 and 0.3 two frames later, zero within 0.2 s
        // more, with Move_val negative.
        stick.Release();
        Frames(2);
        Assert.InRange(bar.fillAmount, 0.1f, 0.3f);
        Wait(0.2f);
        Assert.Equal(0, bar.fillAmount);
        Assert.True(Obj("Player").GetComponent<Player_BehaviourController>().Move_val < 0);
    }

    [Fact]
    public void Camera_FollowsIsPulledInOnWallsAndSwitchesRotationModes()
    {
        Play();
        // The player is moved from its start to check that the camera follows to the new place.
        GameObject cam = Obj("Main Camera"), wall = Obj("Cruiser1");
        Obj("Player").transform.position = new Vector3(10, 0, 0);
        // One frame of 30 on Mouse X leaves the camera at 30 degrees of yaw, and after 2 s it sits
        // on CamFollower.
        Input.SetAxis("Mouse X", 30);
        Frames(1);
        Input.SetAxis("Mouse X", 0);
        Wait(2);
        Assert.Equal(30, cam.transform.eulerAngles.y, 2);
        Assert.True(Vector3.Distance(cam.transform.position, Obj("CamFollower").transform.position) < 0.01f);
        var checker = Get<Cam_Collison_Checker>("CamChecker");
        // Move_Chk is set by hand so the test can see the wall collision clear it.
        checker.Move_Chk = true;
        float distance = Vector3.Distance(cam.transform.position, Obj("CamClosePos").transform.position);
        // The wall collision goes to the camera and pulls it toward CamClosePos; the exit goes to
        // the checker object, which sets Move_Chk again.
        cam.SendMessage("OnCollisionEnter", new Collision(wall), SendMessageOptions.DontRequireReceiver);
        Assert.False(checker.Move_Chk);
        Assert.True(Vector3.Distance(cam.transform.position, Obj("CamClosePos").transform.position) < distance);
        checker.gameObject.SendMessage("OnCollisionExit", new Collision(wall), SendMessageOptions.DontRequireReceiver);
        Assert.True(checker.Move_Chk);
        var rotation = Get<Cam_Rotation_Controller>("Main Camera");
        // Auto_Rotate hands the camera to AutoCam, disables Camera_Follow and MouseLooking_TC, and
        // swaps the auto button for the manual one.
        rotation.Auto_Rotate();
        Assert.True(Get<UnityStandardAssets.Cameras.AutoCam>("Main Camera").enabled && rotation.Manual_Button.activeSelf && !rotation.Auto_Button.activeSelf);
        Assert.False(Get<Camera_Follow>("Main Camera").enabled || Get<MouseLooking_TC>("Main Camera").enabled);
        // Manual_Rotate turns mouse look back on with rotationX zeroed and originalRotation taken
        // from the camera's current rotation, and disables AutoCam.
        rotation.Manual_Rotate();
        var look = Get<MouseLooking_TC>("Main Camera");
        Assert.True(look.enabled && look.rotationX == 0 && look.originalRotation.Equals(cam.transform.localRotation));
        Assert.False(Get<UnityStandardAssets.Cameras.AutoCam>("Main Camera").enabled);
    }

    [Fact]
    public void Cctv_SweepsBlinksAndOnAlarmSpawnsAnAlertedGuard()
    {
        Play();
        // The camera and its map marker are both on the object named Mover.
        var cctv = Get<CCTV_CAM>("Mover");
        var marker = Get<MapMarker>("Mover");
        // The quaternion's y component, not an angle, is compared to see the sweep move.
        float y = cctv.transform.localRotation.y;
        Wait(0.3f);
        Assert.True(cctv.transform.localRotation.y < y);
        // Arguments run left to right, each after a 0.25 s wait, so the marker sprite must differ
        // between consecutive quarter seconds.
        Assert.NotEqual(Sprite(marker, 0.25f), Sprite(marker, 0.25f));
        // StopMovement acts as the alarm: two frames later a knife-or-rod PatrolOfficer exists,
        // the CamAlert sound is logged, and the camera's own audio stops.
        cctv.StopMovement();
        Frames(2);
        var guard = Obj("PatrolOfficer");
        Assert.Equal(EnemyCommonBehaviour.State.Knife_Or_Rod, guard.GetComponent<Enemy_Behaviour>().EnemyType);
        Assert.Contains("Sound CamAlert", Log.ToString());
        Assert.False(cctv.GetComponent<AudioSource>().isPlaying);
        y = cctv.transform.localRotation.y;
        Vector3 player = Obj("Player").transform.position, from = guard.transform.position;
        // While stopped the camera holds still and the new guard closes on the player.
        Wait(0.5f);
        Assert.Equal(y, cctv.transform.localRotation.y);
        Assert.True(Vector3.Distance(guard.transform.position, player) < Vector3.Distance(from, player));
        // StartMovement resumes both the sweep and its sound.
        cctv.StartMovement();
        Wait(0.1f);
        Assert.True(cctv.GetComponent<AudioSource>().isPlaying && cctv.transform.localRotation.y != y);
    }

    /// <summary>
    /// Waits first, then reads the marker's current sprite name.
    /// </summary>
    static string Sprite(MapMarker marker, float wait)
    {
        Wait(wait);
        return marker.markerSprite.name;
    }

    [Fact]
    public void Guards_PatrolChaseWhenAlertedAndCruisersLoseTheirColliders()
    {
        var gc = Play();
        var guards = Guards();
        var walker = guards[1].GetComponent<Enemy_Behaviour>();
        // The idle guard's position and the walker's first destination are recorded before time
        // passes.
        Vector3 idle = guards[0].transform.position, target = walker.Enemy_Destinations[0].transform.position;
        float distance = Vector3.Distance(walker.transform.position, target);
        // Within 1 s the walker closes on its first destination while the idle guard stays put; 3
        // s more carries it more than a unit past that point on x.
        Wait(1);
        Assert.True(Vector3.Distance(walker.transform.position, target) < distance);
        Assert.Equal(idle, guards[0].transform.position);
        Wait(3);
        Assert.True(walker.transform.position.x > target.x + 1);
        // After an Alert message the idle guard gains at least 1.9 units on the player in 1 s.
        guards[0].SendMessage("Alert");
        Wait(1);
        Vector3 player = Obj("Player").transform.position;
        Assert.True(Vector3.Distance(guards[0].transform.position, player) < Vector3.Distance(idle, player) - 1.9f);
        // Alert_AllCrusiers turns off every collider on every P_Cruiser object.
        gc.Alert_AllCrusiers();
        Assert.All(gc.P_Cruiser.SelectMany(c => c.GetComponents<Collider>()), c => Assert.False(c.enabled));
    }

    [Fact]
    public void Bullets_FlyForwardAndExpireByType()
    {
        Play();
        // Both bullets start at the origin; the rifle one faces 90 degrees, so it flies along x
        // while the pistol one flies along z.
        var pistol = (GameObject)Object.Instantiate(Scenes.Prefabs["Bullet"], Vector3.zero, Quaternion.identity);
        var rifle = (GameObject)Object.Instantiate(Scenes.Prefabs["Bullet"], Vector3.zero, Quaternion.Euler(0, 90, 0));
        rifle.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.RifleBullet;
        Wait(0.2f);
        // About 3 units in 0.2 s, roughly 15 units a second for both types.
        Assert.Equal(3, pistol.transform.position.z, 1);
        Assert.Equal(3, rifle.transform.position.x, 1);
        // At 0.28 s the pistol bullet is gone but the rifle one is not; by 0.32 s the rifle one is
        // gone too.
        Wait(0.08f);
        Assert.True(pistol == null && rifle != null);
        Wait(0.04f);
        Assert.True(rifle == null);
    }

    [Fact]
    public void Tutorial_PanelsLeadIntoTheGameAndAreSkippedOnceShown()
    {
        var gc = Play();
        // ShowTip shows Tip1 at once and Message1 about a second later.
        Get<Tutorial_Controller>("Panel1").ShowTip();
        Assert.True(Obj("Tip1").activeSelf && !Obj("Message1").activeSelf);
        Wait(1.1f);
        Assert.True(Obj("Message1").activeSelf);
        // FadeOut is passed on as a trigger on the TutorialFader animator.
        Get<Tutorial_Controller>("Panel1").FadeOut();
        Assert.Equal("FadeOut", Get<Animator>("TutorialFader").Trigger);
        // Next on panels 1 to 5 in order leaves Panel6 active and Panel5 hidden; about 2.5 s later
        // the whole tutorial closes and the Tip shows.
        for (int i = 1; i <= 5; i++) Get<Tutorial_Controller>("Panel" + i).Next();
        Assert.True(Active("Panel6") && !Obj("Panel5").activeSelf);
        Wait(2.6f);
        Assert.False(Active("Tutorial_Panel"));
        Assert.True(Obj("Tip").activeSelf);
        // Active_Panel3 is expected to mark the tutorial as shown, so the restarted level opens on
        // Gameplay with no tutorial.
        gc.Tutorial_Panel.GetComponent<MainTutorial>().Active_Panel3();
        gc.RestartBtn();
        Frames(3);
        Assert.False(Active("Tutorial_Panel"));
        Assert.True(Active("Gameplay"));
    }

    [Fact]
    public void TipsMessagesAndSceneChanges()
    {
        var gc = Play();
        // Show_Tip shows TipText for about 7.5 s; a second call does not show it again.
        gc.Show_Tip();
        Assert.True(gc.TipText.activeSelf);
        Wait(7.6f);
        Assert.False(gc.TipText.activeSelf);
        gc.Show_Tip();
        Assert.False(gc.TipText.activeSelf);
        // CloseT_Panel hides the touch area.
        gc.CloseT_Panel();
        Assert.False(gc.TouchArea.activeSelf);
        // The cash-picked message hides itself after about 1.5 s.
        gc.Cash_Picked();
        Assert.True(gc.Cash_Msg.activeSelf);
        Wait(1.6f);
        Assert.False(gc.Cash_Msg.activeSelf);
        // ChangeFirstScene moves the player to the second jail position, and ChangeFinalScene to
        // the level's start position.
        gc.ChangeFirstScene();
        Assert.Equal(gc.Levels[0].PlayerInJail_Pos[1].transform.position, gc.Player.transform.position);
        gc.ChangeFinalScene();
        Assert.Equal(gc.Levels[0].PlayerStartPosition.transform.position, gc.Player.transform.position);
        // About 2 s after Call_Animation the cutscene objects show and gameplay is hidden.
        gc.Call_Animation();
        Wait(2.1f);
        Assert.True(gc.Animations.activeSelf && !gc.Gameplay.activeSelf);
    }

    [Fact]
    public void FadesAndStealthAttackAlignment()
    {
        var gc = Play();
        // The level's fader runs FadeIn at start, FadeOut about 2 s in, and FadeIn again about 7 s
        // after that.
        var fade = gc.Fade_C.GetComponent<Animator>();
        Assert.Equal("FadeIn", fade.Trigger);
        Wait(2.1f);
        Assert.Equal("FadeOut", fade.Trigger);
        Wait(7.1f);
        Assert.Equal("FadeIn", fade.Trigger);
        // The gameplay fader starts on FadeOut; FadeIn sets its trigger, and the Hide coroutine
        // turns the fader off within about 2.5 s.
        var fader = gc.Fader.GetComponent<gameplay_Fade>();
        Assert.Equal("FadeOut", gc.Fader.GetComponent<Animator>().Trigger);
        fader.FadeIn();
        Assert.Equal("FadeIn", gc.Fader.GetComponent<Animator>().Trigger);
        fader.StartCoroutine(fader.Hide());
        Wait(2.6f);
        Assert.False(gc.Fader.activeSelf);
        var attack = Get<Animation_Test>("StealthKill");
        // The enemy is tilted 10 degrees so the test can see that stopping the attack keeps no
        // pitch.
        attack.Enemy.transform.rotation = Quaternion.Euler(10, 40, 0);
        // ReachEnemy puts the attacker under the enemy's parent at the enemy's position.
        attack.ReachEnemy();
        Assert.Equal(attack.Enemy.transform.parent, attack.transform.parent);
        Assert.Equal(attack.Enemy.transform.position, attack.transform.position);
        // StopStealth_Attack unparents the attacker and leaves its rotation with a zero x
        // component and the same y component as the enemy's.
        attack.StopStealth_Attack();
        Assert.Null((object)attack.transform.parent);
        Assert.Equal(0, attack.transform.rotation.x);
        Assert.Equal(Quaternion.Euler(10, 40, 0).y, attack.transform.rotation.y, 4);
        // Facing 90 degrees with no tilt, stopping the attack leaves forward pointing along +x.
        attack.transform.rotation = Quaternion.Euler(0, 90, 0);
        attack.StopStealth_Attack();
        Assert.Equal(1, (attack.transform.rotation * Vector3.forward).x, 3);
    }
}
