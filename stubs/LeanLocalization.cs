// Stand-in for the Lean Localization asset: remembers and logs the chosen language.
using UnityEngine;

namespace Lean
{
	public class LeanLocalization
	{
		public static LeanLocalization Instance = new LeanLocalization ();
		public string CurrentLanguage;

		public void SetLanguage (string language)
		{
			CurrentLanguage = language;
			Debug.Log ("Language: " + language);
		}
	}
}
