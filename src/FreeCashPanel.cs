/*
 * Runs a free-reward panel whose wait between timer rewards carries over between sessions. Start
 * rebuilds the remaining wait from PlayerPrefs by subtracting the real time since the stored
 * "LastGameTime". Update counts it down each frame and sets canCollectReward at zero, and
 * CollectTimerReward pays out and restarts the wait. OpenPanel and ClosePanel switch among the
 * configured Panels by GameObject name and type each title letter by letter in a coroutine.
 * Closing "MainPanel" saves the timestamp and the remaining seconds for the next Start, then
 * destroys this object; video rewards are requested through IntegrationManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using System;
using ChartboostSDK;


public class FreeCashPanel : MonoBehaviour
{
    /// <summary>
    /// Set only when a child Animator exists; otherwise it stays null, and ClosePanel checks for
    /// that before triggering.
    /// </summary>
    Animator anim;
    public enum rewards
    {
        Cash,
        Gold,
    };
    public rewards RewardType;
    public Text FreeCashTimeTxt;
    public int TimerReward = 100;

    public enum tapjoycontents
    {
        Offerwall,
        Video,
        Interstitial,
    }
    public tapjoycontents tapjoytype;
    public GameObject TapJoyPanel;

    public enum videos
    {
        UnityRewardVideo,
        HeyzappRewardVideo,
    }

    public videos VideoType;
    public int videoReward = 100;

    /// <summary>
    /// Full wait between timer rewards, in seconds (1800 is 30 minutes). The
    /// "TimerRewardPanel_No_Timer" message in OpenPanel shows a fixed wait and does not read this
    /// value.
    /// </summary>
    public float TimeInSecondsToRewardAfter = 1800.0f;
    /// <summary>
    /// Seconds left before the next timer reward, 0 once it can be collected. It is written to
    /// "RewardTimer" only by CollectTimerReward and by ClosePanel("MainPanel").
    /// </summary>
    private float rewardTime;

    public DateTime CurrentTime;
    public DateTime PreviousTime;
    private DateTime OldDate;
    private DateTime currentDate;
    private TimeSpan Difference;
    private bool canCollectReward;

    /// <summary>
    /// Pairs a panel object with its title Text; OpenPanel and ClosePanel match entries by the
    /// panel's GameObject name.
    /// </summary>
    [System.Serializable]
    public class PanelSystem
    {
        public GameObject panel;

        public Text TitleMsg;
        public float msgSpeed = 0.2f;

        public void Enable()
        {
            panel.SetActive(true);
        }
        public void Disable()
        {
            panel.SetActive(false);
        }
        /// <summary>
        /// Clears the title, then appends one character every msgSpeed seconds, so "Free Cash" at
        /// 0.2 takes 9 × 0.2 = 1.8 s. WaitForSeconds uses scaled time, so typing pauses while
        /// Time.timeScale is 0.
        /// </summary>
        public IEnumerator typeMessage(string message)
        {
            TitleMsg.text = string.Empty;
            foreach (char letter in message.ToCharArray())
            {
                yield return new WaitForSeconds(msgSpeed);
                TitleMsg.text += letter;
            }
        }
    }
    public PanelSystem[] Panels;
    private string tempMsg;

    public void TapJoyRewards()
    {
    }

    /// <summary>
    /// A TapJoyPanel left unassigned is ignored rather than throwing.
    /// </summary>
    public void TJPanel(bool enable)
    {
        if (TapJoyPanel != null)
        {
            TapJoyPanel.SetActive(enable);
        }
    }

    public void VideoRewards()
    {
        ShowVideoAd();
    }

    /// <summary>
    /// Uses Unity Ads when the zone held by IntegrationManager is ready, otherwise the other
    /// rewarded-video call. Both pass the fixed "Cash" and 100, not RewardType or videoReward.
    /// </summary>
    public void ShowVideoAd()
    {
        if (Advertisement.IsReady(IntegrationManager.Instance.UnityAds_zoneID))
            IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", 100);
        else
            IntegrationManager.Instance.ShowHeyzApp_RewardsVideo("Cash", 100);

    }

    /// <summary>
    /// Chartboost completion handler, subscribed in Start; the location and reward arguments are
    /// not read.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        GiveReward();
    }

    /// <summary>
    /// Adds a fixed 100 through Constants.SetTotalCash and sets the title of the third entry in
    /// Panels, so Panels needs at least three entries.
    /// </summary>
    void GiveReward()
    {
        Constants.SetTotalCash(100);

        Panels[2].TitleMsg.text = "Congratulations you have got 100 golds.";
    }

    /// <summary>
    /// When collectable, both reward types pay TimerReward through SetTotalCash. The wait then
    /// restarts at the full length and the "no timer" panel opens. Otherwise the running-timer
    /// panel opens, and its message copies the countdown text as it stands at that moment.
    /// </summary>
    public void CollectTimerReward()
    {
        if (canCollectReward)
        {
            if (RewardType == rewards.Cash)
            {
                Constants.SetTotalCash(TimerReward);
                if (FindObjectOfType<MainMenuUIController>() != null)
                {
                }
            }
            else if (RewardType == rewards.Gold)
            {
                Constants.SetTotalCash(TimerReward);
                if (FindObjectOfType<MainMenuUIController>() != null)
                {
                }
            }

            canCollectReward = false;
            // Written and read back so the in-memory countdown matches the stored value.
            PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);
            rewardTime = PlayerPrefs.GetFloat("RewardTimer");
            OpenPanel("TimerRewardPanel_No_Timer");
        }
        else
        {
            OpenPanel("TimerRewardPanel_timer_running");
        }
    }

    // Use this for initialization
    void Start()
    {
        // Removed again in OnDestroy, so a destroyed panel is not called back.
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

        if (GetComponentInChildren<Animator>())
        {
            anim = GetComponentInChildren<Animator>();
        }

        // The game is opened for the first time
        if (!PlayerPrefs.HasKey("RewardTimer"))
        {
            PlayerPrefs.SetFloat("RewardTimer", 0);
            canCollectReward = true;
            rewardTime = 0;
            FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType;
        }
        else // The game has already been opened atleast one time before
        {
            currentDate = System.DateTime.Now;
            // LastGameTime holds DateTime.ToBinary as a string. Example: stored wait 600 s and 250
            // s elapsed gives 350 and the countdown goes on; 700 s elapsed gives -100, so the
            // reward is collectable and clamped to 0.
            DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastGameTime")));
            Difference = currentDate.Subtract(oldDate);
            rewardTime = PlayerPrefs.GetFloat("RewardTimer") - Convert.ToSingle(Difference.TotalSeconds);
            if (rewardTime > 0)
            {
                canCollectReward = false;
            }
            else
            {
                canCollectReward = true;
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType;
            }
        }

        // Written here only when absent; later timestamps come from ClosePanel.
        if (!PlayerPrefs.HasKey("LastGameTime"))
        {
            PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
        }


        print("================================================================");
        print("reward time : " + rewardTime);
        print("Last game time : " + PlayerPrefs.GetString("LastGameTime"));
        print("Difference : " + Convert.ToSingle(Difference.TotalSeconds));
        print("Reward Time Pref : " + PlayerPrefs.GetFloat("RewardTimer"));
        print("================================================================");

        // Opening MainPanel also hides every other panel.
        OpenPanel("MainPanel");

    }

    void OnDestroy()
    {
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    // Update is called once per frame
    void Update()
    {
        // Uses scaled frame time, so the countdown stops while Time.timeScale is 0. Display
        // example: 3725 s shows "01h 02m 05s".
        if (!canCollectReward)
        {
            if (rewardTime > 0)
            {
                rewardTime -= Time.deltaTime;
                TimeSpan time = TimeSpan.FromSeconds(rewardTime);
                FreeCashTimeTxt.text = "Collect In:\n" + string.Format("{0:D2}h {1:D2}m {2:D2}s", time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType;
                canCollectReward = true;
            }
        }
    }

    /// <summary>
    /// Enables the panel whose name matches and types its message. Every other panel except
    /// "MainPanel" is disabled, so MainPanel stays visible under the others. A matching name with
    /// no case below types an empty title.
    /// </summary>
    public void OpenPanel(string name)
    {
        tempMsg = string.Empty;
        foreach (PanelSystem CurrentPanel in Panels)
        {
            if (CurrentPanel.panel.name.Equals(name))
            {
                CurrentPanel.Enable();

                // set message text
                if (name.Equals("TapjoyPanel"))
                {
                    tempMsg = "Complete offers to earn \n Free Gold";
                }
                else if (name.Equals("VideoCashPanel"))
                {
                    tempMsg = "Watch video to earn \n" + videoReward.ToString() + " " + RewardType;
                }
                else if (name.Equals("TimerRewardPanel_timer_running"))
                {
                    tempMsg = "Earn " + TimerReward + " " + RewardType + " FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Gold";
                }
                else if (name.Equals("TimerRewardPanel_No_Timer"))
                {
                    tempMsg = "Congratulations!\n You have earned " + TimerReward + " " + RewardType + "\nCome back in: \n 30m 00s";
                }
                else if (name.Equals("MainPanel"))
                {
                    tempMsg = "Free Cash";
                }

                setTitleMessage(CurrentPanel, tempMsg);
            }
            else
            {
                if (CurrentPanel.panel.name != "MainPanel")
                    CurrentPanel.Disable();
            }
        }
    }

    /// <summary>
    /// StopAllCoroutines halts the typing coroutines of every panel, because they all run on this
    /// behaviour.
    /// </summary>
    public void ClosePanel(string name)
    {
        foreach (PanelSystem CurrentPanel in Panels)
        {
            if (CurrentPanel.panel.name.Equals(name))
            {
                CurrentPanel.Disable();
                // stop coroutine dead
                StopAllCoroutines();

                if (name.Equals("MainPanel"))
                {
                    if (anim != null)
                    {
                        anim.SetTrigger("In");
                    }

                    // Saved only while a wait is running; when the reward is collectable, the
                    // stored pair from the last save is left as it was.
                    if (!canCollectReward)
                    {
                        PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
                        PlayerPrefs.SetFloat("RewardTimer", rewardTime);
                    }

                    // Destroying the object runs OnDestroy, which removes the Chartboost handler.
                    Destroy(this.gameObject);
                }
            }
        }
    }

    void setTitleMessage(PanelSystem CurrentPanel, string TitleMessage)
    {
        StartCoroutine(CurrentPanel.typeMessage(TitleMessage));
    }
}
