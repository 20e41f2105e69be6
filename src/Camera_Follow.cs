using UnityEngine;

public class Camera_Follow : MonoBehaviour {

	public GameObject Follower;
	public GameObject Player;

	// Use this for initialization
	void Start () {
		Player =  GameObject.Find("Player");
	}

	// Update is called once per frame
	void Update () {
		// Smooths toward Follower at 5 times deltaTime per frame; Player is looked up by name but
		// not used here.
		gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, Follower.transform.position, 5 * Time.deltaTime);
	}
}
