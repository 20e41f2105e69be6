/*
 * After this object's contact ends, eases Cam toward Far_Pos each frame by a deltaTime-scaled
 * fraction. It stops once Cam is within 0.015 units. Cam_Dis clears Move_Chk on new contact.
 */
using UnityEngine;

public class Cam_Collison_Checker : MonoBehaviour {

	public GameObject	Cam;
	public GameObject	Far_Pos;
	public bool Move_Chk;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Move_Chk) {
			Cam.transform.position = Vector3.Lerp(Cam.transform.position , Far_Pos.transform.position, 2 * Time.deltaTime);
			Cam.transform.rotation = Quaternion.Lerp(Cam.transform.rotation, Far_Pos.transform.rotation, 2.5f * Time.deltaTime);

			if(Vector3.Distance(Cam.transform.position, Far_Pos.transform.position) < 0.015f)
			{
				Move_Chk = false;
			}
		}
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		Move_Chk = true;
	}



}
