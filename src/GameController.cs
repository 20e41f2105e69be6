/*
 * Stores progress in PlayerPrefs as "mission_level" under unlockedMissions, defaulting to 1_1.
 * UnlockNextStage advances the level only while the selected stage is the furthest one unlocked,
 * so 1_3 selected at 1_3 becomes 1_4.
 */
using UnityEngine;
using System.Collections;

public class GameController : Singleton<GameController> {

	public int SelectedMission = 1;
	public int SelectedLevel;
	public SoundController soundController;

	string[] Unlocked () {
		return PlayerPrefs.GetString ("unlockedMissions", "1_1").Split ('_');
	}

	public int getUnlockedMissions () {
		return int.Parse (Unlocked () [0]);
	}

	public int getUnlockedLevels () {
		return int.Parse (Unlocked () [1]);
	}

	public void UnlockNextStage () {
		if (SelectedMission == getUnlockedMissions () && SelectedLevel == getUnlockedLevels ())
			PlayerPrefs.SetString ("unlockedMissions", SelectedMission + "_" + (SelectedLevel + 1));
	}
}
