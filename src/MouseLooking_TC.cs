/*
 * Turns its object by running totals of the Mouse X and Mouse Y axes, relative to the rotation
 * captured in Start. ReturnMode zeroes the totals and restores that rotation.
 */
using UnityEngine;
using System.Collections;

public class MouseLooking_TC : MonoBehaviour {

	public Quaternion originalRotation;
	public float rotationX, rotationY;

	void Start () {
		originalRotation = transform.localRotation;
	}

	void Update () {
		rotationX += Input.GetAxis ("Mouse X");
		rotationY += Input.GetAxis ("Mouse Y");
		transform.localRotation = originalRotation * Quaternion.Euler (-rotationY, rotationX, 0);
	}

	public void ReturnMode () {
		rotationX = 0;
		rotationY = 0;
		transform.localRotation = originalRotation;
	}
}
