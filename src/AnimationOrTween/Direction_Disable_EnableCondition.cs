/*
 * Serializable play-direction and enable/disable options; Direction and DisableCondition share
 * signs: -1 reverse, 0 neutral, 1 forward.
 */
using UnityEngine;

namespace AnimationOrTween
{
	[System.Serializable]
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}

	[System.Serializable]
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	[System.Serializable]
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
