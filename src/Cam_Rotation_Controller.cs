/*
 * Switches the camera between automatic mode, where AutoCam drives it, and manual mode, where
 * Camera_Follow and MouseLooking_TC drive it. It shows the button that switches back to the other
 * mode.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Cam_Rotation_Controller : MonoBehaviour {

	public GameObject Auto_Button;
	public GameObject Manual_Button;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Auto_Rotate()
	{
		gameObject.GetComponent<Camera_Follow>().enabled = false;
		gameObject.GetComponent<MouseLooking_TC>().enabled = false;
		Auto_Button.SetActive (false);
		Manual_Button.SetActive (true);
		gameObject.GetComponent<AutoCam>().enabled = true;
	}

	public void Manual_Rotate()
	{
		print (transform.localRotation);
		// The current rotation becomes the base, and rotationX and rotationY are zeroed before
		// MouseLooking_TC is enabled.
		gameObject.GetComponent<MouseLooking_TC>().originalRotation = gameObject.transform.localRotation;
		gameObject.GetComponent<MouseLooking_TC>().rotationX = 0f;
		gameObject.GetComponent<MouseLooking_TC>().rotationY = 0f;
		gameObject.GetComponent<Camera_Follow>().enabled = true;
		gameObject.GetComponent<MouseLooking_TC>().enabled = true;
		Auto_Button.SetActive (true);
		Manual_Button.SetActive (false);
		gameObject.GetComponent<AutoCam>().enabled = false;
	}
}
