/*
 * Drives the level-selection screen. On start it works out how many levels of the selected mission
 * are open and shows or hides each stage object to match. Picking a level stores the choice,
 * highlights that stage and fills a reward panel with its reward and kill target. Starting loads
 * the Gameplay scene, and Back returns to screen 1 and clears the highlight. Screen changes go
 * through UIScreensHandler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Lean;

public class LevelSelectionUI : MonoBehaviour {

	public GameObject[] stagesArray;
    public Text coins;
    public Text RewardText;
    public Text ShipsText;
    public Text HeliText;
    private int currentCoins;
	private int unlockedLevels=1;
    public List<int> LevelsReward;
    public GameObject RewardPanel;
    public GameObject Objs_toShow;
    public GameObject LevelUp;
    public GameObject LevelFail;
    /// <summary>
    /// Indexed by level number minus one in LevelClicked; on the first mission, level 3 shows a
    /// target of 7.
    /// </summary>
    public int[] Kills = new[] { 3, 5, 7, 9, 11, 11,11,11,11,11,11,11,11,11,11 };
    public List<int> ShipsInLevel;
    public List<int> HeliInLevel;
    void Start () {
        Time.timeScale = 1;
		// A mission earlier than the highest unlocked one has every level open, and 100 exceeds
		// any stage index. Otherwise the count comes from GameController.
		if (Singleton<GameController>.Instance.SelectedMission < Singleton<GameController>.Instance.getUnlockedMissions ()) {
			unlockedLevels = 100;
		} 
		else {
			unlockedLevels=Singleton<GameController> .Instance.getUnlockedLevels ();
		}
		print (unlockedLevels);
		StartCoroutine (InstantiateStages ());
    }

	void OnEnable()
	{
	}

	void OnDisable()
	{
        UIScreensHandler support = FindObjectOfType<UIScreensHandler>();
        if (support != null)
        {
            support.LevelDisabled();
        }
    }

	IEnumerator InstantiateStages () {

        Debug.Log("unlocked stages " + unlockedLevels);


		// Entries with index below unlockedLevels are hidden and the rest shown: with
		// unlockedLevels 3, entries 0 to 2 hide and 3 onward show.
		for (int cnt=0;cnt<stagesArray.Length;cnt++) {
			if (cnt < unlockedLevels) {
				stagesArray [cnt].SetActive (false);
			} else {
				stagesArray [cnt].SetActive (true);
			}
		}

		

		yield return new WaitForSeconds (0.2f);

	}

	public void LevelClicked(int lvlNumb){
		// The number is saved before the unlocked check, so a click on a locked level still writes
		// "Level".
		PlayerPrefs.SetInt ("Level",lvlNumb);
		Debug.Log (lvlNumb);
        Debug.Log("unlockedStages " + unlockedLevels);
        if (lvlNumb > unlockedLevels)
            return;
		Singleton<GameController> .Instance.SelectedLevel=lvlNumb;
		
		
		// The first child of each stage's parent serves as the selection marker. All of them are
		// cleared so that only the clicked level's marker stays on.
		for(int i=0;i<stagesArray.Length;i++)
		{
			stagesArray [i].transform.parent.GetChild (0).gameObject.SetActive (false);

		}
		stagesArray [lvlNumb - 1].transform.parent.GetChild (0).gameObject.SetActive (true);

        RewardPanel.SetActive(true);
        RewardText.text = "" + LevelsReward[lvlNumb -1];
      
        // Past the first mission every level shows 11. Otherwise the target comes from Kills, so
        // level 2 shows ": 5".
        if (MissionSelectionUI.instance.Mission_No > 1) {
            ShipsText.text = ":  11";
        }else
            ShipsText.text = ": "+Kills[lvlNumb-1];

	}

	public void startClicked(){
		Singleton<GameController> .Instance.soundController.PlayButtonClick ();

        FindObjectOfType<UIScreensHandler>().setScreen(5);
        Application.LoadLevel ("Gameplay");
		
		Resources.UnloadUnusedAssets ();
		IntegrationManager.Instance.UpdateAnalytics ("GamePlay_Started");

        Objs_toShow.SetActive(false);

        IntegrationManager.Instance.HideBanner();
        IntegrationManager.Instance.EveryLoadingScreen();
    }

    public void BackClicked()
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();

        FindObjectOfType<UIScreensHandler>().setScreen(1);
    
        int k= Singleton<GameController>.Instance.SelectedLevel;
        RewardPanel.SetActive(false);
        // SelectedLevel 0 means nothing was picked, and skipping that case keeps the index from
        // becoming -1.
        if (k != 0)
        {
            stagesArray[Singleton<GameController>.Instance.SelectedLevel - 1].transform.parent.GetChild(0).gameObject.SetActive(false);
            for (int i = 0; i < stagesArray.Length; i++)
            {
                stagesArray[i].transform.parent.GetChild(0).gameObject.SetActive(false);
            }
        }
         
      
    }

    public void OpenStore() {
        UIScreensHandler support = FindObjectOfType<UIScreensHandler>();
        if (support != null)
        {
            support.setScreen(6);
            support.OpenCashPanel("Level");
        }

    }

    public void OpenLevelCompletepanel() { 
    
        LevelUp.SetActive(true);
    }

  
}
