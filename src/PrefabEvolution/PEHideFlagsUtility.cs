/*
 * Extension methods that turn editor hide flags on or off: adding uses bitwise OR and clearing
 * uses AND with the complement, so other flags are left untouched.
 */
using UnityEngine;


namespace PrefabEvolution
{
	internal static class PEHideFlagsUtility
	{
		internal static void HideFlagsSet(this Object obj, HideFlags flags, bool value)
		{
			if (value)
			{
				AddHideFlags(obj, flags);
			}
			else
			{
				RemoveHideFlags(obj, flags);
			}
		}

		internal static void AddHideFlags(this Object obj, HideFlags flags)
		{
			obj.hideFlags |= flags;
		}

		internal static void RemoveHideFlags(this Object obj, HideFlags flags)
		{
			obj.hideFlags &= ~flags;
		}
	}
}
