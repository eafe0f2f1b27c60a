/*
 * Array utilities: element comparison by ToString text, and resizing that always builds a fresh
 * array of the input's runtime type.
 */
using UnityEngine;

public static class ArrayHelper
{
	public static bool AreEqual(object [] A, object [] B)
	{
		if (A.Length != B.Length)
			return false;

		for (int i = 0; i < A.Length; i++)
		{
			if (A[i].ToString() != B[i].ToString())
				return false;
		}

		return true;
	}
	public static System.Array ReDimPreserve(System.Array inputArray, int newSize)
	{
		System.Type T = inputArray.GetType();
		System.Array ret = (System.Array) System.Activator.CreateInstance(T, newSize);
		// Extra slots keep their default value, so a byte array grown from 5 to 8 gains three
		// zeros; shrinking drops the tail.
		System.Array.Copy(inputArray, ret, System.Math.Min(inputArray.Length, ret.Length));
		return ret;
	}
	public static System.Array RemoveElement(System.Array inputArray, int elementIndex)
	{
		// swap every element down one index
		for (int i = elementIndex; i < inputArray.GetUpperBound(0); i++)
		{
			inputArray.SetValue(inputArray.GetValue(i + 1), i);
		}
		
		// GetUpperBound(0) is Length minus one, so removing index 0 from [a,b,c] first gives
		// [b,c,c], then [b,c].
		return ReDimPreserve(inputArray, inputArray.GetUpperBound(0));
	}
}
