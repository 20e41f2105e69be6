/*
 * A component holding one inspector flag, False_Code, placed on the code-lock panel.
 */
using UnityEngine;
using System.Collections;

public class CodePanel : MonoBehaviour {

	public bool False_Code;
}
