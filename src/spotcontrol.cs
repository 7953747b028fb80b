/*
 * Spins the object at 60 degrees per second and grows its scale by 0.2 per frame until x reaches
 * 3.
 */
using UnityEngine;

[System.Serializable]
public class spotcontrol : MonoBehaviour {

	public bool grow = true;
	
	void Update () {
		
		Vector3 rot = transform.localEulerAngles;
		rot.y = transform.localEulerAngles.y + 60*Time.deltaTime;
		transform.localEulerAngles = rot;
		if (transform.localScale.x < 3) transform.localScale = transform.localScale + new Vector3(0.2f,0.2f,0.2f);
		
	
	}
}
