/*
 * Two navigation modes, automatic or manual; Auto is the zero default.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public enum NavigationMode{
		Auto,
		Manual
	}
}
