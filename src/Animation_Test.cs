using UnityEngine;

public class Animation_Test : MonoBehaviour {

	public GameObject	Enemy;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ReachEnemy()
	{
		// Reparenting to the enemy's parent and copying its pose keeps this object aligned with
		// the enemy during the attack.
		gameObject.transform.parent = Enemy.transform.parent;
		gameObject.transform.position =	Enemy.transform.position;
		gameObject.transform.rotation =	Enemy.transform.rotation;
	}

	public void StopStealth_Attack()
	{
		gameObject.transform.parent = null;
		// Only the y and w quaternion components are kept, which drops pitch and roll after detaching.
		gameObject.transform.rotation = new Quaternion (0, gameObject.transform.rotation.y, 0, gameObject.transform.rotation.w);
	}
}
