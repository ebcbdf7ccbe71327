/*
 * Keeps an object on the ground below it: LateUpdate casts a ray down, adjusts its height and sets
 * a target rotation from the surface normal, which Update eases toward.
 */
using UnityEngine;

[System.Serializable]
public class AlignAI : MonoBehaviour
{
	public float speed = 0.5f;
	public Vector3 fwd;
	public Quaternion targetRotation;

	public virtual void Update() => 
		transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime * 2);
	
	public virtual void LateUpdate()
	{
		 fwd = transform.forward;
	
		RaycastHit hit;
		if(Physics.Raycast(transform.position,-Vector3.up,out hit,5))
		{
			// A hit 3 units below lowers it by 2.9, leaving 0.1 clearance; a distance of exactly 1
			// leaves the height unchanged.
			if(hit.distance > 1){
				var lowered = transform.localPosition;
				lowered.y = lowered.y - ((hit.distance)-0.1f);
				transform.localPosition = lowered;
			}else if ( hit.distance < 1){
				var raised = transform.localPosition;
				raised.y = raised.y + (0.1f-(hit.distance));
				transform.localPosition = raised;
			}
			// Removing the normal component keeps the heading along the surface.
			var projected = fwd - Vector3.Dot(fwd,hit.normal)*(hit.normal);
			targetRotation = Quaternion.LookRotation(projected,hit.normal);
		}
	}
}
