/*
 * Runs the main menu. Each time it is enabled, it refreshes screen status and disables purchase
 * buttons that were already redeemed. On start it sets the shared instance, restores the saved
 * language and shows the saved coin total. Menu buttons go through ButtonClick by action string,
 * which plays the click sound and then changes screen through UIScreensHandler, loads another
 * scene or opens a panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Lean;

public class MainMenuUIController : MonoBehaviour {

	public static MainMenuUIController instance;
	public AudioClip clickClip;
	public GameObject remove_ads;
	public GameObject MoreGames_Prefeb;
    public GameObject Objs_toShow;
    public GameObject Languages_Panel;
	public Image watchVdoBtn;
    public Button[] Btns;
    public Text coinsText;
    public GameObject RateUsPopUp;
    public GameObject refDailySpin;
    private int currentCoins;
    /// <summary>
    /// This runs on every enable, not just once, so the button states follow purchases made while
    /// the menu was hidden.
    /// </summary>
    void OnEnable(){

        UIScreensHandler support = FindObjectOfType<UIScreensHandler>();
        if (support != null)
        {
            support.Check_Status();
        }

        Kill_Btns();
    }


    public GameObject VideoUnAvailable;

    public void RemoveAds() {

        IntegrationManager.Instance.Purchase_NonConsumable("remove_ads");
    }

    public GameObject ref_FreeCash;

    void Start () {

        // The "FTL" flag makes the language panel open only on the first launch; after that the
        // flag stays 1.
        if (PlayerPrefs.GetInt("FTL",0) == 0)
        {
            Open_Language_Panel();
            PlayerPrefs.SetInt("FTL",1);
        }

        // Only the first controller to start claims instance, and later copies leave it unchanged.
        if (instance == null)
        {
			instance = this;
		}

		Time.timeScale = 1f;
		SetInitialPrefs ();
        Set_Language();

        // This reads "TotalCoins", a different key from the "Cash" total kept in Constants.
        currentCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        coinsText.text = "" + currentCoins;
	}

    public void Kill_Btns()
    {

        // Button indices follow the inspector order of Btns. Index 0 reacts to "All_Levels", and
        // indices 1 and 2 react to "remove_ads".
        if (PlayerPrefs.GetString("All_Levels") == "Open") {
            Btns[0].interactable = false;
        }

        if (PlayerPrefs.GetString("remove_ads") == "1") {
            Btns[1].interactable = false;
            Btns[2].interactable = false;
        }

    }

    public void ActivateLocalNotification()
    {
        Debug.Log("ActivateScheduleNotification");
    }

    void SetInitialPrefs()
    {
    }


    public void Open_Language_Panel() {
        Languages_Panel.SetActive(true);    
    }

    public void Close_Language_Panel()
    {
        Languages_Panel.SetActive(false);
    }

    public void ButtonClick(string act)
    {

		// The click sound plays for every act, so an unrecognised string or "StoreInApp" does
		// nothing else.
		Singleton<GameController> .Instance.soundController.PlayButtonClick ();
      
        switch(act)
		{
		case "Play":
			Play();
                IntegrationManager.Instance.UpdateAnalytics("Mission_Selection");
               
                break;
           
		case "Store":
			Application.LoadLevel("Store");
			
			break;

        case "StoreInApp":
                break;
		
		case "Settings":

                FindObjectOfType<UIScreensHandler>().setScreen(3);
                IntegrationManager.Instance.UpdateAnalytics("Settings");

                break;

            case "Exit":
                ExitPressed();
            
            Objs_toShow.SetActive(false);
            break;

        case "WatchVideo":

                WatchVideo();

            break;
        case "WatchVideoOk":

            FindObjectOfType<UIScreensHandler>().setScreen(0);

            break;
            case "remove_ads":

                Purchaseremove_ads();
            

            break;

        case "weaponStore":

            Application.LoadLevel("WeaponsUpgrade");

            break;

        case "FreeCash":

            ref_FreeCash.SetActive(true);
            
            break;
        }
	}

  public void Purchaseremove_ads()
    {
    }

	public void Play()
	{
		FindObjectOfType<UIScreensHandler> ().setScreen (1); 
		

	}

	public void ratePressed()
	{
		RateUS_Popup.instance.btnRateClick ();
	}
    
    public void settingPressed(){
        StartCoroutine(waitforSound(1));
	}

	public void moreGamesPressed(){
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");

    }

	public void InfosPressed(){
        StartCoroutine(waitforSound(4));
	}
    public void ExitPressed()
    {
        FindObjectOfType<UIScreensHandler>().setScreen(4);

        IntegrationManager.Instance.ExitGamePanel();

    }
    
    IEnumerator waitforSound(int id){
		yield return new WaitForSeconds(0.1f);

		// settingPressed and InfosPressed pass 1 and 4, which match no case, so those calls only
		// wait the first 0.1 seconds.
		switch (id) {
		case 0:
			yield return new WaitForSeconds(0.31f);
                break;

		case 2:
			
			Application.OpenURL ("");
			
                break;

		case 3:
			
			Application.OpenURL ("");
			
                break;
		}

	}

	#region Purchase Related
	/// <summary>
	/// Only id 4 is handled, and it hides the remove_ads object. Any other id is ignored.
	/// </summary>
	public void PurchasedCB(int id){
		switch (id) {
		case 4:
            print("remove_ads CB");
                
                CallToStopAllAds ();
		break;
		}


	}

	void CallToStopAllAds(){
		remove_ads.SetActive(false);
	}

	#endregion

	void WatchVideo()
	{
       
      
	}

    public void GiveReward() {
        FindObjectOfType<UIScreensHandler> ().setScreen (7);
     
    }

    void Update() {

    }

    public void DailyBonusPress() {
        refDailySpin.SetActive(true);
    }

    public void Set_Language() {
        // With no saved choice this falls back to "English". Change_Language saves the pick, so
        // the next Start restores it.
        LeanLocalization.Instance.SetLanguage(PlayerPrefs.GetString("Language", "English"));
    }

    public void Change_Language(string Language)
    {
            LeanLocalization.Instance.SetLanguage(Language);
            PlayerPrefs.SetString("Language", Language);
        Close_Language_Panel();
    }

}
