/*
 * Holds a list of enemy objects, empty at start, for the gameplay indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Indicator : MonoBehaviour {

	public List<GameObject> Enemies = new List<GameObject> ();
}
