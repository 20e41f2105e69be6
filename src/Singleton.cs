/*
 * Lazy shared instance: on first access it finds an existing T or creates one on a new object,
 * then keeps that object across scene loads.
 */
using UnityEngine;
using System.Collections;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
				if (instance == null)
					instance = new GameObject (typeof(T).Name).AddComponent<T> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}
}
