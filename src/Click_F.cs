/*
 * Kicks the Partilclus particles upward and hands this button's name to the parent's finitas
 * component.
 */
using UnityEngine;

public class Click_F : MonoBehaviour 
{
	void SetName()
	{
		ParticleAnimator pp = GameObject.Find("Partilclus").GetComponent<ParticleAnimator>();
		pp.force = new Vector3(0.0f,30.0f,0.0f);
		
		finitas tt = transform.parent.GetComponent<finitas>();
		tt.mButton = gameObject.name;
		
	}
}
