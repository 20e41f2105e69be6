/*
 * While this object touches something, eases it toward Close_Pos on each contact callback. On
 * first contact it stops Cam_Collison_Checker on Col from pulling it back toward Far_Pos.
 */
using UnityEngine;

public class Cam_Dis : MonoBehaviour {

	public	Transform Close_Pos;
	public Transform	Col;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collisionInfo)
	{


		Col.GetComponent<Cam_Collison_Checker>().Move_Chk = false;
		// Lerp by 2.5 * deltaTime closes a set share of the gap per call; with a 0.02 s step that
		// share is 5%.
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, Close_Pos.position, 2.5f * Time.deltaTime);
		gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Close_Pos.rotation, 2.5f * Time.deltaTime);
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, Close_Pos.position, 2.5f * Time.deltaTime);
		gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Close_Pos.rotation, 2.5f * Time.deltaTime);
	}
}
