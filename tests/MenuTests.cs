/*
 * Exercises the main-menu scene: mission and level selection, free cash, language, ads and the
 * saved progress that decides what is open. Each test starts in the freshly loaded menu from
 * GameTest, drives the panel controllers found by object name, and checks active panels,
 * PlayerPrefs values and the log lines that ad, sound and URL calls write. Load(0) reloads the
 * menu so values saved earlier are read again at start-up.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static MainMenuUIController Menu => Get<MainMenuUIController>("MainMenu");
    static LevelSelectionUI Levels => Get<LevelSelectionUI>("LevelSelection");
    static FreeCashPanel Free => Get<FreeCashPanel>("FreeCash");
    /// <summary>
    /// The progress controller is reached through its Singleton, not by object name.
    /// </summary>
    static GameController Gc => Singleton<GameController>.Instance;
    static int Cash => Constants.GetTotalCash();
    static string Lang => Lean.LeanLocalization.Instance.CurrentLanguage;
    static string Pref(string k) => PlayerPrefs.GetString(k);
    static void Set(string k, string v) => PlayerPrefs.SetString(k, v);
    static string Text(string n) => Get<Text>(n).text;
    static bool On(string b) => Get<Button>(b).interactable;
    /// <summary>
    /// A level button counts as lit when its first child object is active.
    /// </summary>
    static bool Lit(string l) => Obj(l).transform.GetChild(0).gameObject.activeSelf;
    string L => Log.ToString();
    /// <summary>
    /// Splitting on s gives one more piece than there are matches, so two matches give three pieces
    /// and a count of 2.
    /// </summary>
    int Count(string s) => L.Split(s).Length - 1;

    static void ShowCash() { Menu.ButtonClick("FreeCash"); Frames(1); }

    [Fact]
    public void MenuStart()
    {
        // Fresh prefs show the language picker, both purchase buttons enabled, English, and no
        // banner hiding.
        Assert.True(Active("LanguagesPanel") && On("UnlockAllBtn") && On("RemoveAdsBtn") && Lang == "English" && !L.Contains("HideBanner"));
        Set("Language", "French");
        PlayerPrefs.SetInt("TotalCoins", 250);
        Set("All_Levels", "Open");
        Set("remove_ads", "1");
        // Reloading reads the saved prefs: French skips the picker, TotalCoins feeds the coin
        // text, and with these prefs the unlock, remove-ads and watch-video buttons are disabled
        // and the banner is hidden.
        Load(0);
        Assert.True(!Active("LanguagesPanel") && Lang == "French" && Text("CoinsText") == "250");
        Assert.False(On("UnlockAllBtn") || On("RemoveAdsBtn") || On("WatchVideoBtn") || !L.Contains("HideBanner"));
    }

    [Fact]
    public void MenuButtons()
    {
        var m = Menu;
        // Play swaps the main menu for mission selection; Exit later hides the top bar.
        m.ButtonClick("Play");
        Assert.True(Active("MissionSelection") && !Active("MainMenu") && L.Contains("Mission_Selection"));
        m.ButtonClick("Settings");
        Assert.True(Active("Settings"));
        m.ButtonClick("Exit");
        Assert.True(Active("Exit") && !Active("TopBar") && L.Contains("ExitGamePanel"));
        m.ButtonClick("WatchVideoOk");
        m.ButtonClick("FreeCash");
        Assert.True(Active("MainMenu") && Active("FreeCash"));
        m.ButtonClick("Store");
        m.ButtonClick("weaponStore");
        m.ButtonClick("?");
        m.moreGamesPressed();
        m.ratePressed();
        m.DailyBonusPress();
        m.RemoveAds();
        // Counts cover the whole sequence: eight click sounds and two OpenURL lines, with Rated
        // saved, the daily spin open and a non-consumable remove_ads purchase started.
        Assert.True(L.Contains("'Store'") && L.Contains("'WeaponsUpgrade'") && Count("Sound Click") == 8 && Count("OpenURL") == 2);
        Assert.True(PlayerPrefs.GetInt("Rated") == 1 && Active("DailySpin") && Active("RemoveAdsBtn") && L.Contains("NonConsumable(remove_ads)"));
        // PurchasedCB(4) hides the remove-ads button, and GiveReward shows the video reward panel.
        m.PurchasedCB(4);
        m.GiveReward();
        Assert.True(Active("VideoReward") && !Obj("RemoveAdsBtn").activeSelf);
    }

    [Fact]
    public void Language()
    {
        // Choosing a language saves the Language pref, applies it and closes the picker; the
        // gameplay tutorial has its own picker that does the same.
        Menu.Change_Language("French");
        Assert.True(!Active("LanguagesPanel") && Pref("Language") == "French" && Lang == "French");
        ShowLevels(1);
        Levels.LevelClicked(1);
        Levels.startClicked();
        Frames(2);
        var tut = Get<Tutorial>("TutorialCanvas");
        tut.Open_Language_Panel();
        Assert.True(Active("TutorialLanguages"));
        tut.Change_Language("Spanish");
        Assert.True(!Active("TutorialLanguages") && Pref("Language") == "Spanish" && Lang == "Spanish");
    }

    [Fact]
    public void MissionScreen()
    {
        // Mission 2 is locked on fresh prefs, so clicking it leaves mission selection up with
        // Mission_No 0.
        ShowLevels(2);
        var ms = Get<MissionSelectionUI>("MissionSelection");
        Assert.True(Active("MissionSelection") && ms.Mission_No == 0);
        ms.MissionClicked(1);
        Assert.True(Active("LevelSelection") && Gc.SelectedMission == 1);
        // Once mission 2 is open, going back and clicking it reaches its level screen.
        Set("unlockedMissions", "2_1");
        Levels.BackClicked();
        ms.MissionClicked(2);
        Assert.True(Active("LevelSelection") && ms.Mission_No == 2 && Gc.SelectedMission == 2);
    }

    [Fact]
    public void LevelScreen()
    {
        ShowLevels(1);
        var ls = Levels;
        // Level 1 is open and level 2 locked on fresh prefs; selecting level 1 lights its button
        // and shows the reward panel.
        ls.LevelClicked(1);
        Assert.True(!Active("Lock1") && Active("Lock2") && Active("RewardPanel") && Lit("Level1") && Gc.SelectedLevel == 1);
        // Reward and kills texts are joined for one comparison: reward 100, then ": 3" for kills.
        Assert.Equal("100: 3", Text("RewardText") + Text("KillsText"));
        // Back clears the selection: the panel closes and the button is no longer lit.
        ls.BackClicked();
        Assert.True(Active("MissionSelection") && !Obj("RewardPanel").activeSelf && !Lit("Level1"));
        ls.OpenStore();
        ls.OpenLevelCompletepanel();
        Assert.True(Active("CashStore") && Obj("LevelUp").activeSelf && L.Contains("OpenCashPanel from Level"));
        // Start shows Loading at once and loads scene 1 on the next frame.
        ls.startClicked();
        Assert.True(Active("Loading"));
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void FreeCashTimer()
    {
        ShowCash();
        // The first collect needs no wait and pays 100.
        Assert.Equal("Collect!\n100 Cash", Text("FreeCashTimeText"));
        Free.CollectTimerReward();
        Assert.True(Active("TimerRewardPanel_No_Timer") && Cash == 100);
        // Collecting starts a 30-minute cooldown: 1 s later it reads 00h 29m and fifty-odd
        // seconds, and a second collect is refused with the timer panel.
        Wait(1);
        Assert.StartsWith("Collect In:\n00h 29m 5", Text("FreeCashTimeText"));
        Free.CollectTimerReward();
        Assert.True(Active("TimerRewardPanel_timer_running") && Cash == 100);
        // Closing the panel saves the remaining seconds, just under 1800, to RewardTimer.
        Free.ClosePanel("MainPanel");
        Assert.InRange(PlayerPrefs.GetFloat("RewardTimer"), 1790f, 1799.5f);
    }

    [Fact]
    public void FreeCashVideo()
    {
        ShowCash();
        // With no Unity ad ready the rewarded video goes to the other network; once
        // Advertisement.Ready is set it goes to Unity Ads, and a completed Chartboost video
        // credits 100.
        Free.VideoRewards();
        Assert.True(L.Contains("HeyzApp_RewardsVideo(Cash, 100)") && !L.Contains("UnityAds"));
        UnityEngine.Advertisements.Advertisement.Ready = true;
        Free.VideoRewards();
        Assert.Contains("UnityAds_RewardedVideo(Cash, 100)", L);
        Chartboost.CompleteRewardedVideo(new CBLocation(), 100);
        Assert.Equal(100, Cash);
    }

    [Fact]
    public void AdCanvas()
    {
        // The ad canvas hides the menu canvas while open; over three opens and closes the log
        // shows two interstitials and one rewarded video.
        var ad = Obj("AdCanvas");
        for (int i = 0; i < 3; i++)
        {
            ad.SetActive(true);
            Assert.False(Active("MenuCanvas"));
            ad.GetComponent<Ad_Canvas>().Close();
        }
        Assert.True(Active("MenuCanvas") && !ad.activeSelf && Count("Interstetials()") == 2 && Count("RewardedVideo()") == 1);
    }

    [Fact]
    public void SoundMusicCash()
    {
        // Music starts on; setSound(1) and setMusic(1) turn both off, so only the first ? click
        // makes a sound.
        Assert.True(Constants.isMusicOn());
        Menu.ButtonClick("?");
        Constants.setSound(1);
        Constants.setMusic(1);
        Menu.ButtonClick("?");
        Assert.True(Count("Sound Click") == 1 && !Constants.isSoundOn() && !Constants.isMusicOn());
        // SetTotalCash adds its argument: 150 then -50 leaves 100.
        Constants.SetTotalCash(150);
        Constants.SetTotalCash(-50);
        Assert.Equal(100, Cash);
    }

    [Fact]
    public void LockedLevelAndKills()
    {
        // Mission 2 is open up to level 3.
        Set("unlockedMissions", "2_3");
        ShowLevels(2);
        // Clicking locked level 4 still saves it to the Level pref, but selects nothing and shows
        // no reward panel.
        Levels.LevelClicked(4);
        Assert.True(PlayerPrefs.GetInt("Level") == 4 && Gc.SelectedLevel == 0 && !Obj("RewardPanel").activeSelf);
        // Level 2 of mission 2 shows reward 200, followed by its kills text.
        Levels.LevelClicked(2);
        Assert.Equal("200:  11", Text("RewardText") + Text("KillsText"));
    }

    [Fact]
    public void UnlockedMissions()
    {
        // Unlocking from level 1 of mission 1 moves progress to 1_2, and from level 2 to 1_3.
        ShowLevels(1);
        Levels.LevelClicked(1);
        Gc.UnlockNextStage();
        Assert.Equal("1_2", Pref("unlockedMissions"));
        Gc.SelectedLevel = 2;
        Gc.UnlockNextStage();
        // Unlocking again from an earlier level does not move progress back.
        Gc.SelectedLevel = 1;
        Gc.UnlockNextStage();
        Assert.Equal("1_3", Pref("unlockedMissions"));
        // Progress already in mission 2 is left alone by unlocking from mission 1, and the getters
        // read it as mission 2, level 1.
        Set("unlockedMissions", "2_1");
        Gc.UnlockNextStage();
        Assert.True(Pref("unlockedMissions") == "2_1" && Gc.getUnlockedMissions() == 2 && Gc.getUnlockedLevels() == 1);
    }

    [Fact]
    public void FreeCashRestart()
    {
        // Closing without collecting and reloading still offers the reward.
        ShowCash();
        Free.ClosePanel("MainPanel");
        Load(0);
        ShowCash();
        Assert.StartsWith("Collect!", Text("FreeCashTimeText"));
        // After a collect the cooldown survives a menu reload.
        Free.CollectTimerReward();
        Free.ClosePanel("MainPanel");
        Load(0);
        ShowCash();
        Assert.StartsWith("Collect In", Text("FreeCashTimeText"));
        // LastGameTime is saved as DateTime.ToBinary text; setting it 31 minutes back puts the
        // 30-minute cooldown in the past, so the next collect brings cash to 200.
        Set("LastGameTime", System.DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        Load(0);
        ShowCash();
        Free.CollectTimerReward();
        Assert.Equal(200, Cash);
    }
}
