/*
 * Logs a fixed debug message when its onClick method is invoked.
 */
using UnityEngine;

public class Bclick : MonoBehaviour 
{
	void onClick()
	{
		Debug.Log("HELLO WORLD");
	}
}
