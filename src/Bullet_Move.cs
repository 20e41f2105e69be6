/*
 * Flies a bullet forward at 15 units per second. It destroys the bullet when a lifetime set by its
 * type runs out, or on its first collision, after sending Hit and Alert to the struck object.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Move : MonoBehaviour {

	public BulletType		BT;

	private float	B_Life;

	public enum	BulletType
	{
		PistolBullet,
		RifleBullet,
		SMGBullet,
		MachineGunBullet
	}

	// Use this for initialization
	void Start () {
		// At speed 15, a 0.25 s lifetime covers 3.75 units and a 0.3 s lifetime covers 4.5 units.
		switch(BT)
		{
		case BulletType.PistolBullet:
			B_Life =	0.25f;
			break;
		case BulletType.RifleBullet:
			B_Life =	0.3f;
			break;
		case BulletType.SMGBullet: 
			B_Life =	0.25f;
			break;
		case BulletType.MachineGunBullet:
			B_Life =	0.3f;
			break;
		}
		StartCoroutine (Destroy_Bullet ());
	}

	// Update is called once per frame
	void Update () {
		gameObject.transform.Translate (Vector3.forward * Time.deltaTime * 15);
	}


	IEnumerator Destroy_Bullet()
	{
		yield return new WaitForSeconds (B_Life);
		Destroy (gameObject);
	}

	void OnCollisionEnter(Collision Col_Obj)
	{
		// DontRequireReceiver lets the bullet strike objects that have no Hit or Alert method
		// without raising an error.
		Col_Obj.gameObject.SendMessage ("Hit", SendMessageOptions.DontRequireReceiver);
		Col_Obj.gameObject.SendMessage ("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy (gameObject);
	}
}
