/*
 * Disables every Collider on its object when Kill_Colliders is called.
 */
using UnityEngine;
using System.Collections;

public class Enemy_FrontView : MonoBehaviour {

	public void Kill_Colliders () {
		foreach (Collider c in GetComponents<Collider> ())
			c.enabled = false;
	}
}
