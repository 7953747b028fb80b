/*
 * Kicks the Partilclus particles upward and records this button's name for the parent GetInfo's
 * AfterCall.
 */
using UnityEngine;

public class Click : MonoBehaviour 
{
	void SetName()
	{
		ParticleAnimator pp = GameObject.Find("Partilclus").GetComponent<ParticleAnimator>();
		pp.force = new Vector3(0.0f,30.0f,0.0f);
		
		GetInfo tt = transform.parent.GetComponent<GetInfo>();
		tt.mButton = gameObject.name;
		
	}
}
