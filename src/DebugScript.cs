/*
 * Writes the given text to Unity's log through Debug.Log.
 */
using UnityEngine;

public class DebugScript
{
	public static void debug (string str)
	{
		Debug.Log (str);
	}
}
