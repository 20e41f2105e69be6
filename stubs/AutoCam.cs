// Stand-in for the Standard Assets AutoCam camera rig: only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
	}
}
