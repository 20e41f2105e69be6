/*
 * A component holding one inspector flag, False_Lock, placed on the lock-picking panel.
 */
using UnityEngine;
using System.Collections;

public class Moving_Pin : MonoBehaviour {

	public bool False_Lock;
}
