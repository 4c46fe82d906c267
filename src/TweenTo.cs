/*
 * Eases this object toward the last pose given to Tween: each physics step covers a fixed fraction
 * (speed × fixedDeltaTime) of the remaining position and rotation gap, and nothing moves before
 * the first call.
 */
using UnityEngine;

public class TweenTo : MonoBehaviour 
{
	private const float tweenposspeed = 10f;
	private const float tweenrotspeed = 6f;
	
	private bool tween = false;
	private Vector3 targetpos;
	private Quaternion targetrot;
	
	public void Tween(Vector3 _targetpos, Quaternion _targetrot)
	{
		targetpos = _targetpos;
		targetrot = _targetrot;
	
		tween = true;
	}
	
	void FixedUpdate()
	{
		if(tween)
		{
			transform.position = Vector3.Lerp(transform.position, targetpos, Time.fixedDeltaTime * tweenposspeed);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetrot, Time.fixedDeltaTime * tweenrotspeed);
		}
	}//FixedUpdate
}
