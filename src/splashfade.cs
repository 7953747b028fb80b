/*
 * Forwards SetStart to the BManager on BM.
 */
using UnityEngine;

[System.Serializable]
public class splashfade : MonoBehaviour {
	public GameObject BM;

	public void SetStart(){
		BManager menu = (BManager)BM.GetComponent(typeof(BManager));
		menu.SetStart();
	}
}
