/*
 * Applies the saved localization language and ends the tutorial by revealing gameplay or the tip.
 * Tutorial_Controller starts Call_Game_Starter by name, which calls Start_TheGame after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean;

public class Tutorial : MonoBehaviour {

	public GameObject Tutorial_Panel;
	public GameObject Tip;
	public GameObject Gameplay;
	public GameObject Languages_Panel;
	// Use this for initialization
	void Start () {
        Set_Language();
	}

    public void Set_Language()
    {
        // Falls back to English when no language has been saved.
        LeanLocalization.Instance.SetLanguage(PlayerPrefs.GetString("Language", "English"));
    }

    public void Change_Language(string Language)
    {
        LeanLocalization.Instance.SetLanguage(Language);
        // Persisted so Set_Language restores it on the next start.
        PlayerPrefs.SetString("Language", Language);

        Close_Language_Panel();
    }

    public void Open_Language_Panel()
    {
        Languages_Panel.SetActive(true);
    }

    public void Close_Language_Panel()
    {
        Languages_Panel.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}
    public IEnumerator Call_Game_Starter()
    {
        yield return new WaitForSeconds(2.5f);
        Start_TheGame ();
    }
    public void Start_TheGame()
    {
        // A missing key reads as 0, so first runs take the Tip branch.
        if (PlayerPrefs.GetInt ("Tutorial_Shown") == 1) {
            Gameplay.SetActive(true);
            Game_Controller.Instance.Show_Tip ();
        } else {
            Tip.SetActive (true);
        }
		Tutorial_Panel.SetActive (false);

	}
}
