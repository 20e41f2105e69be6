/*
 * Runs one level of play. Start picks the level from PlayerPrefs and the mission selection, places
 * the player and the lock-door trigger from that Levels entry, and spawns one enemy per configured
 * position with its weapon, patrol route and alert flag. Enemy_Count handles each defeated enemy:
 * it drops a pickup, updates the kill count and, at the level's Passcode_Provider count, generates
 * passcodes and enables the lock trigger. Update runs the level countdown and, while a "Lock"
 * object exists, the lock-pick countdown; either one running out calls Level_GameOver. The
 * complete, fail, pause and continue paths switch UI panels, audio, analytics and Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour {

    /// <summary>
    /// Assigned in Start only while null, so a second controller leaves the first one in place.
    /// </summary>
    public static Game_Controller Instance;

    public int LevelNo;

    /// <summary>
    /// AttackType is matched in Start against "Unarmed", "Knife", "Pistol" and "Rifle"; any other
    /// string leaves the spawned enemy's EnemyType as the prefab set it.
    /// </summary>
    [System.Serializable]
    public class Enemy_Move_Points {
        public enum AT {Unarmed,Knife,Pistol,Rifle};

        public GameObject[] Move_Pos;
        public bool Walk;
        public string AttackType;
    
    }

    /// <summary>
    /// Per-level setup. Start reads E_Pos[i] for each EnemyPostions[i], so E_Pos needs at least as
    /// many entries. PlayerInJail_Pos needs two entries: index 0 is used in Start and index 1 in
    /// ChangeFirstScene.
    /// </summary>
    [System.Serializable]
    public class Level_Design {
        public string Level_name;
        public int E_NotAlert;
        public GameObject[] PlayerInJail_Pos;
        public GameObject PlayerStartPosition;
        public GameObject LockPickUp_Door;
        public GameObject Passcode_Door;
        public GameObject[] EnemyPostions;
        public GameObject[] CCTVS;
        public Enemy_Move_Points[] E_Pos;
        public int Passcode_Provider;
        public float Timer;
        public float Door_LockPick_Time;
    }
    public Level_Design[] Levels;

    [HideInInspector]
    public GameObject Player;

    public GameObject[] Drop_Objs;
    public GameObject[] P_Cruiser;
    public GameObject[] ContinueBtns;
    public GameObject[] Passcode_imgs;
    public Text[] GameUI_Texts;
    public Text[] Passcode_Texts;
    public Text Acc;
    public Text T;
    public Text GO_Msg;
    public Text T_E;

    public Text Cash_Txt;
    public Text Msg_Txt;
    public Text Lock_Txt;
    /// <summary>
    /// Seconds left in the level, counted down in Update; Continue raises it to at least 100.
    /// </summary>
    float TotalTime;
    float LockTime;
    /// <summary>
    /// Latch so a timer expiry calls Level_GameOver once; Continue clears it, and the level timer
    /// and lock timer share it.
    /// </summary>
    bool Time_Chk;
    /// <summary>
    /// Shared by the level alarm and the lock alarm, so whichever fires first blocks the other. If
    /// the lock alarm fires first, the enemy alert at 20 seconds never runs.
    /// </summary>
    public bool Alarm_Chk;
    public bool Lock_Chk;

    public GameObject Enemy;
    public GameObject Lvl_Completed;
    public GameObject Lvl_Failed;
    public GameObject Lvl_Paused;
    public GameObject Gameplay_Panel;

    public GameObject Cam;
    public GameObject Pk_Msg;
    public GameObject Medkit;
    public GameObject indicat;

    public GameObject WC_Btn;
    public GameObject Cash_Msg;
    public GameObject Lock_Scene_Changer;

    public GameObject Tutorial_Panel;
    public GameObject TipText;

    public GameObject Fade_C;
    public GameObject GC_Anim;
    public GameObject TIP;

    int EnemyKilled;
    int Code;
    public GameObject[] All_Enemies;
    public GameObject[] GCA_Part;

    public Image Xp_Img;

    public int PassCode;

    public GameObject Gameplay, Animations,F_Lock,C_Lock,Fader,TouchArea;

    public AudioClip GamePlayMusic;
    public AudioClip Alarm;

    void Start () {

        // The touch-area hint is shown only on the first play ever, tracked by the "TA" key.
        if (PlayerPrefs.GetInt("TA", 0) == 0)
        {
            TouchArea.SetActive(true);

            PlayerPrefs.SetInt("TA", 1);
        }

        if (Instance == null)
        {
            Instance = this;
        }

        Player = GameObject.Find("Player");

        // The stored Level is 1-based within a mission, and mission 2 levels start at index 15.
        // Level 3 gives index 17 in mission 2 and index 2 otherwise.
        if (MissionSelectionUI.instance.Mission_No == 2)
            LevelNo = (PlayerPrefs.GetInt ("Level") - 1)+15;
        else
            LevelNo = PlayerPrefs.GetInt("Level") - 1;

        // Shows LevelNo + 1, so mission 2 level 1 appears as 16.
        GameUI_Texts[1].text = (LevelNo + 1).ToString();

        Player.transform.position = Levels[LevelNo].PlayerInJail_Pos[0].transform.position;

        Lock_Scene_Changer.transform.position = Levels[LevelNo].LockPickUp_Door.transform.position;

        Lock_Scene_Changer.name = "Lock_D";

        TotalTime = Levels[LevelNo].Timer;

        LockTime = Levels[LevelNo].Door_LockPick_Time;

        T_E.text= Levels [LevelNo].EnemyPostions.Length.ToString ();

        for (int i = 0; i <= Levels[LevelNo].EnemyPostions.Length - 1; i++)
        {

            GameObject E = Instantiate(Enemy, Levels[LevelNo].EnemyPostions[i].transform.position, Quaternion.identity) as GameObject;
            E.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(true);

            // The EnemyType stays as the prefab set it when AttackType is an unknown string.
            switch (Levels[LevelNo].E_Pos[i].AttackType)
            {
                case "Unarmed":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
                    break;
                case "Knife":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
                    break;
                case "Pistol":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
                    break;
                case "Rifle":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Rifle;
                    break;
            }

            bool Walk = Levels[LevelNo].E_Pos[i].Walk;

            // Patrolling enemies get a new destinations array copied from Move_Pos. Idle enemies
            // keep whatever array the prefab holds.
            if (Walk == false)
            {
                E.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
            }
            else if (Walk == true)
            {
                E.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;

                E.GetComponent<Enemy_Behaviour>().Enemy_Destinations = new GameObject[Levels[LevelNo].E_Pos[i].Move_Pos.Length];

                for (int j = 0; j <= Levels[LevelNo].E_Pos[i].Move_Pos.Length - 1; j++)
                {
                    E.GetComponent<Enemy_Behaviour>().Enemy_Destinations[j] = Levels[LevelNo].E_Pos[i].Move_Pos[j];
                }
            }

            // The first E_NotAlert spawned enemies are flagged. With E_NotAlert = 2, indices 0 and
            // 1 are flagged.
            if (i < Levels[LevelNo].E_NotAlert)
            {
                E.GetComponent<Enemy_Behaviour>().First_Enemy = true;
            }
        }
       
        if (Constants.isMusicOn())
        {
            SoundController.instance.PlayInGameMusic();
        }

        //Weapon Check For Weapon Change Button
        if (PlayerPrefs.GetInt("WeaponPicked", 0) >= 1)
        {
            WC_Btn.SetActive(true);
        }

        // Invoke waits in scaled time, so the hint appears after 0.25 s of running game time.
        Invoke("OpenHint", 0.25f);
    }

    void OpenHint()
    {
        TIP.SetActive(true);
    }

    public void CloseT_Panel()
    {
        TouchArea.SetActive(false);
    }

    public void Show_Tip()
    {
        print("I am GOGO");

        // Shown only once ever, tracked by the "Tip" key, then hidden after 7.5 s by Stop_Tip.
        if (PlayerPrefs.GetInt("Tip", 0) == 0)
        {
            TipText.SetActive(true);
            
            PlayerPrefs.SetInt("Tip", 1);
            
            StartCoroutine(Stop_Tip());
        }
    }

    IEnumerator Stop_Tip()
    {
        yield return new WaitForSeconds(7.5f);

        TipText.SetActive(false);
    }

    public void ChangeFirstScene()
    {
        Player.transform.position = Levels[LevelNo].PlayerInJail_Pos[1].transform.position;
    }

    public void ChangeFinalScene()
    {
        Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
    }

    public void Alert_AllCrusiers()
    {
        for (int i = 0; i <= P_Cruiser.Length - 1; i++)
        {
            P_Cruiser[i].GetComponent<Enemy_FrontView>().Kill_Colliders();
        }
    }

    /// <summary>
    /// All kills except the last take the first branch: with 5 positions, calls made at EnemyKilled
    /// 0 to 3 pass 4 &gt; n, and the fifth call falls to the else and drops Drop_Objs[3]. Any enemy
    /// is removed from the indicator list and destroyed after 1.5 s.
    /// </summary>
    public void Enemy_Count(GameObject E)
    {
        Enemy_Behaviour Enemy = E.GetComponent<Enemy_Behaviour>();
        
        if (Levels[LevelNo].EnemyPostions.Length-1 > EnemyKilled)
        {
            EnemyKilled = EnemyKilled + 1; 
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            StartCoroutine(Destroy_E(E));

            GameObject Drop;

            // Drops Drop_Objs[4] for punchers, and also when the stored "Weapon" level already
            // reaches the enemy's tier (bat 1, pistol 2, rifle 3); otherwise it drops that weapon.
            // An unlisted Enemy_Attack drops nothing. Each drop is raised 1 unit.
            switch (Enemy.Enemy_Attack)
            {
                case "Punch":
                    
                    Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    Drop.transform.position = Drop.transform.position + new Vector3(0,1,0);

                    break;
                case "BatAttack":
                    if (PlayerPrefs.GetInt("Weapon") >= 1)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        Drop = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity) as GameObject;
                    }

                    Drop.transform.position = Drop.transform.position + new Vector3(0, 1, 0);
                    
                    break;
                case "PistolFire":

                    if (PlayerPrefs.GetInt("Weapon") >= 2)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        // The pistol pickup alone is spawned turned 90 degrees about Z.
                        Drop = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0, 0, 90)) as GameObject;
                    }

                    Drop.transform.position = Drop.transform.position + new Vector3(0, 1, 0);

                    break;
                case "RifleFire":

                    if (PlayerPrefs.GetInt("Weapon") >= 3)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        Drop = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity) as GameObject;
                    }

                    Drop.transform.position = Drop.transform.position + new Vector3(0, 1, 0);

                    break;
            }
        }

        else
        {
            GameObject Drop = Instantiate(Drop_Objs[3], E.transform.position, Quaternion.identity) as GameObject;
            Drop.transform.position = Drop.transform.position + new Vector3(0, 1, 0);

            EnemyKilled = EnemyKilled + 1;
            StartCoroutine(Destroy_E(E));
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
        }

        // Equality means this fires only on the kill that reaches Passcode_Provider exactly.
        if (EnemyKilled == Levels[LevelNo].Passcode_Provider)
        {

            // Integer Random.Range excludes the upper bound, so RdmNo is 0, 1 or 2 and selects
            // which image's code becomes PassCode. Each code is 1111 to 9998. Passcode_Texts must
            // hold twice as many entries as Passcode_imgs, because i and i + 3 are written.
            int RdmNo = Random.Range(0, 3);

            for (int i = 0; i <= Passcode_imgs.Length - 1; i++)
            {
                Passcode_imgs[i].SetActive(true);

                Code = Random.Range(1111, 9999);

                Passcode_Texts[i].text = Code.ToString();

                Passcode_Texts[i + 3].text = Code.ToString();

                if (RdmNo == i)
                {
                    PassCode = Code;
                }
            }
			
			Lock_Scene_Changer.SetActive(true);

            // Unless "Tutorial_Shown" is 1, the tutorial panel opens 3 s later.
            if (PlayerPrefs.GetInt("Tutorial_Shown") != 1)
            {
                StartCoroutine(Tutorial());
            }

        }

        //Level Timer Things
        Count_EnemyKilled();
    }

    IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(3);
        Tutorial_Panel.GetComponent<MainTutorial>().Active_Panel3();
    }
    IEnumerator Destroy_E(GameObject En)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(En);
    }

    /// <summary>
    /// Truncating toward zero shifts the expiry: TotalTime -0.4 still reads as 0 and shows "0
    /// Secs", and the game ends only once it reaches -1.
    /// </summary>
    void Update()
    {
        TotalTime -= Time.deltaTime;

        if ((int)(TotalTime) >= 0)
        {
            GameUI_Texts[3].text = ((int)(TotalTime)).ToString() + " Secs";

            //Bomb Time Reached
            if ((int)(TotalTime) < 20)
            {
                
                if (!Alarm_Chk)
                {
                    //Alarm!
                    if (GameObject.FindGameObjectWithTag ("Enemy") != null) {
						
						All_Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
						
						for (int i = 0; i <= All_Enemies.Length - 1; i++) {
							All_Enemies[i].SendMessage ("Alert");
						}
            		}
					
					GameUI_Texts[3].GetComponent<Animator> ().enabled = true;

	               	GO_Msg.text =("There is no place to Run!,All Guards are Alert,now");

                    if (Constants.isSoundOn())
                    {
                        this.gameObject.GetComponent<AudioSource>().enabled = true;
                    }

                    Alarm_Chk = true;
                }
            }
        }

        else
        {
            if (!Time_Chk)
            {
                Level_GameOver();
                
                Time_Chk = true;
            }
        }

        // GameObject.Find returns only active objects, so this timer runs only while "Lock" is
        // active. LockTime is never reset, so separate attempts share one budget.
        if(GameObject.Find("Lock"))
        {
            GameObject z = GameObject.Find("Lock");
            
            if(z)
            {
                LockTime -= Time.deltaTime;

                if ((int)(LockTime) >= 0)
                {
                    Lock_Txt.text = "Remaining Time : " + ((int)(LockTime)).ToString();

                    //Alarm!
                    if ((int)(LockTime) < 20)
                    {
                        if (!Alarm_Chk)
                        {
                            if (Constants.isSoundOn())
                            {
                                this.gameObject.GetComponent<AudioSource>().enabled = true;
                            }

                            Alarm_Chk = true;
                        }
                    }
                }

                else
                {
                    // Lock_Chk makes Call_Lvl_Gpanel hide the Lock object. False_Lock also stops
                    // Level_GameOver from offering a continue.
                    if (!Time_Chk)
                    {
                        Lock_Chk = true;
                        F_Lock.GetComponent<Moving_Pin>().False_Lock = true;
                        Level_GameOver();
                        Time_Chk = true;
                    }
                }
            }
        }
    }

    public void Count_EnemyKilled()
    {
        GameUI_Texts[0].text = EnemyKilled.ToString();
    }

    public void Count_Health(float Life)
    {
        GameUI_Texts[2].text = Life.ToString() + "%";
    }

    /// <summary>
    /// Disabling this component stops Update, so both timers freeze; the coroutines started here
    /// keep running. The panel shows after 2 + 5 + 1 s, and then time is frozen.
    /// </summary>
    public void Level_Complete()
    {
        Gameplay_Panel.SetActive(false);

        // The level is won: its timers stop running.
        this.enabled = false;

        StartCoroutine(Game_Complete_Anim());

        GC_Anim.SetActive(true);

        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();

        this.gameObject.GetComponent<AudioSource>().enabled = false;

        IntegrationManager.Instance.UpdateAnalytics("GamePlay", "Completed", "Level " + (LevelNo + 1), LevelNo + 1);
        IntegrationManager.Instance.UpdateAnalytics("GamePlay Completed Level : " + (LevelNo + 1));

        // Index 14 is the last mission 1 level. Here the unlock is written once, gated by "Once",
        // but Call_Lvl_Cpanel writes it again on every completion.
        if (LevelNo == 14)
        {
            if (PlayerPrefs.GetInt("Once", 0) == 0)
            {
                PlayerPrefs.SetString("unlockedMissions", "2_1");

                PlayerPrefs.SetInt("Once", 1);
            }
        }

        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }

        RateUS_Popup.instance.CheckRateUS();
    }

    IEnumerator Game_Complete_Anim()
    {
        yield return new WaitForSeconds(2f);

        Player.SetActive(false);
        
        // GCA_Part needs at least three entries, because N is 0, 1 or 2.
        int N = Random.Range(0, 3);
        
        GCA_Part[N].SetActive(true);
        
        yield return new WaitForSeconds(5f);
        
        StartCoroutine(Call_Lvl_Cpanel());
    }

    IEnumerator Call_Lvl_Cpanel()
    {
        yield return new WaitForSeconds(1f);
        
        IntegrationManager.Instance.GameCompletePanel();
        
        GC_Anim.SetActive(false);
        
        // Time taken is Timer - TotalTime, so Timer 300 with 112.7 left shows "187 Secs". Accuracy
        // is a random 70 to 89.
        T.text = ((int)(Levels[LevelNo].Timer - TotalTime)).ToString() + " Secs";
        
        Acc.text = Random.Range(70, 90).ToString() + "%";
        
        Lvl_Completed.SetActive(true);
 
        Singleton<GameController>.Instance.UnlockNextStage();

        if (LevelNo == 14)
        {
            PlayerPrefs.SetString("unlockedMissions", "2_1");
        }
        Time.timeScale = 0;
        
    }

    public void Level_Paused()
    {
        Gameplay_Panel.SetActive(false);
        Lvl_Paused.SetActive(true);
        Time.timeScale = 0;
        IntegrationManager.Instance.UpdateAnalytics("GamePlay Paused");
        IntegrationManager.Instance.GamePausePanel();
    }

    /// <summary>
    /// A continue is offered only when neither the lock pick nor the code entry failed: the video
    /// button if a rewarded video is ready, otherwise the cash button. The failure panel appears 2
    /// s later and time is frozen.
    /// </summary>
    public void Level_GameOver()
    {
        Gameplay_Panel.SetActive(false);

        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();

        StartCoroutine(Call_Lvl_Gpanel());

        IntegrationManager.Instance.UpdateAnalytics("GamePlay", "Failed", "Level " + (LevelNo + 1), LevelNo + 1);
        IntegrationManager.Instance.UpdateAnalytics("GamePlay Failed Level : " + (LevelNo + 1));

        Msg_Txt.text = string.Empty;

        Cash_Txt.text = Constants.GetTotalCash().ToString();
        
        Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");

        if (!F_Lock.GetComponent<Moving_Pin>().False_Lock && !C_Lock.GetComponent<CodePanel>().False_Code)
        {
            if (IntegrationManager.Instance.hasUnityAds_RewardedVideo())
                ContinueBtns[0].SetActive(true);
            else
                ContinueBtns[1].SetActive(true);
        }

        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }

        RateUS_Popup.instance.CheckRateUS();
    }

    IEnumerator Call_Lvl_Gpanel()
    {
        yield return new WaitForSeconds(2f);

        Gameplay_Panel.SetActive(false);
        Lvl_Failed.SetActive(true);

  
        if (Lock_Chk)
        {
            GameObject.Find("Lock").SetActive(false);
        }

        Time.timeScale = 0;

    }

    public void ResumeBtn()
    {
        Gameplay_Panel.SetActive(true);
        Lvl_Paused.SetActive(false);
        Time.timeScale = 1;
    }

    public void RestartBtn()
    {
        // timeScale carries across scene loads, so it is reset before reloading; the same applies
        // in MenuBtn.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);

        IntegrationManager.Instance.UpdateAnalytics("GamePlay Restarted");
        IntegrationManager.Instance.ReplayButton();
    }

    public void MenuBtn()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);

        IntegrationManager.Instance.HomeButton();
    }

    public void Vid_Continue_Btn()
    {
        ContinueBtns[0].SetActive(false);

        IntegrationManager.Instance.ShowUnityAds_RewardedVideo();
        
        Active_Continue_btn();
    }

    public void Cash_Continue_Btn()
    {
        ContinueBtns[1].SetActive(false);

        // A continue costs 500 cash. SetTotalCash adds the signed amount, as here with -500.
        if (Constants.GetTotalCash() >= 500) // If user has 500 cash
        {
            Constants.SetTotalCash(-500);
            Cash_Txt.text = Constants.GetTotalCash().ToString();
            Active_Continue_btn();
        }
        else
        { // user dont have 500 cash show him msg
            Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
        }
    }

    public void Active_Continue_btn()
    {
        ContinueBtns[2].SetActive(true);
        Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
    }
    /// <summary>
    /// Revives the player and ensures at least 100 s remain: -1.2 becomes 100, while 150 stays.
    /// Time_Chk is cleared so the timer can end the level again. Alarm_Chk is not cleared, so the
    /// alarm does not fire a second time.
    /// </summary>
    public void Continue()
    {
        ContinueBtns[2].SetActive(false);

        Player.GetComponent<Player_BehaviourController>().Return_Back_toLife();
        Cam.SendMessage("ReturnMode");
        Gameplay_Panel.SetActive(true);
        Lvl_Failed.SetActive(false);
        
        GameUI_Texts[3].GetComponent<Animator>().enabled = false;
        
        Time.timeScale = 1;

        if (TotalTime <= 100f)
        {
            TotalTime = 100;
        }
        Time_Chk = false;

        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
        Fader.SetActive(false);
    }

    public void Cash_Picked()
    {
        Cash_Msg.SetActive(true);
        StartCoroutine(Stop_CashMsg());
    }

    IEnumerator Stop_CashMsg()
    {
        yield return new WaitForSeconds(1.5f);
        Cash_Msg.SetActive(false);
    }

    public void Call_Animation()
    {
        StartCoroutine(Call_Animations());
    }

    /// <summary>
    /// After 2 s of scaled time, swaps the gameplay root for the animations root.
    /// </summary>
    public IEnumerator Call_Animations()
    {
        yield return new WaitForSeconds(2f);
        Animations.SetActive(true);
        Gameplay.SetActive(false);
    }
}
