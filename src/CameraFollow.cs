/*
 * Holds this object distance units behind and elevation units above a target, measured along the
 * target's own forward and up axes: Awake places it there at once, FixedUpdate eases toward that
 * point, and both aim at the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public GameObject target;
	public float distance = 2;
	public float elevation = 1;
	public float followspeed = 1f;
	
	void Awake()
	{
		Vector3 offset = target.transform.position - target.transform.forward * distance + target.transform.up * elevation;
		transform.position = offset;		
		transform.LookAt(target.transform.position, target.transform.up);
	}
	
	void FixedUpdate()
	{
		Vector3 offset = target.transform.position - target.transform.forward * distance + target.transform.up * elevation;
		transform.position = Vector3.Lerp(transform.position, offset, followspeed * Time.fixedDeltaTime);
		transform.LookAt(target.transform.position, target.transform.up);
	}
}
