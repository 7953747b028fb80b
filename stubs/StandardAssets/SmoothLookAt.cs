// Stand-in for the engine's standard asset SmoothLookAt: turns its object toward the target each
// frame, eased by damping when smooth.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6;
	public bool smooth = true;

	void LateUpdate()
	{
		if (target == null) return;
		if (smooth)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Time.deltaTime * damping);
		else
			transform.LookAt(target);
	}
}
