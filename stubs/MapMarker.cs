// Stand-in for the minimap asset's marker: only its sprite is set.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
	public Sprite markerSprite;
}
