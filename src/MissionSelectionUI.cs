/*
 * Ignores a mission above the unlocked count. Otherwise it stores the choice here and on the
 * GameController singleton, then switches the menu to screen 2, level selection.
 */
using UnityEngine;
using System.Collections;

public class MissionSelectionUI : MonoBehaviour {

	public static MissionSelectionUI instance;
	public int Mission_No;

	void Awake () {
		instance = this;
	}

	public void MissionClicked (int missionNo) {
		if (missionNo > Singleton<GameController>.Instance.getUnlockedMissions ())
			return;
		Mission_No = missionNo;
		Singleton<GameController>.Instance.SelectedMission = missionNo;
		FindObjectOfType<UIScreensHandler> ().setScreen (2);
	}
}
