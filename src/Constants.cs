/*
 * Wraps PlayerPrefs for the sound and music switches and the saved cash total. A stored 0, or no
 * stored value, reads as on.
 */
using UnityEngine;

public static class Constants  {

	public static bool isSoundOn()
	{
		if(PlayerPrefs.GetInt("sound",0) == 0 )
		{
			return true;
		}
		
		return false;
	}

	public static bool isMusicOn()
	{
		if(PlayerPrefs.GetInt("music",0) == 0 )
		{
			return true;
		}
		
		return false;
	}

	public static void setMusic(int val)
	{
		PlayerPrefs.SetInt("music",val);
	}

	public static void setSound(int val)
	{
		PlayerPrefs.SetInt("sound",val);
	}
    
    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("Cash", 0);
    }

    public static void SetTotalCash(int newVal)
    {
        // Adds newVal to the stored total rather than replacing it: with 100 stored,
        // SetTotalCash(50) saves 150.
        PlayerPrefs.SetInt("Cash", GetTotalCash() + newVal);
    }


}
