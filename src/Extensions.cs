using System;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// Every underscore becomes a colon, e.g. mixamorig_Hips gives "mixamorig:Hips".
	/// </summary>
	public static string ToBoneName(this Enums.enChavBone chavBone)
	{
		return chavBone.ToString().Replace("_", ":");
	}
	
	/// <summary>
	/// Depth-first, checking this node before its children. Returns the first name match, or null.
	/// </summary>
	public static Transform FindInHierarchy(this Transform current, string name)
	{
		// check this node 1st?
		if (current.name == name)
			return current;
		
		// search any our children
		for (int i = 0; i < current.GetChildCount(); i++)
		{
			Transform t = current.GetChild(i).FindInHierarchy(name);
			if (t != null)
				return t;
		}
		
		// nope not here
		return null;
	}
}
