using UnityEngine;

/// <summary>
/// Holds no behaviour; adding it to an object changes nothing.
/// </summary>
public class Cam_Rot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
