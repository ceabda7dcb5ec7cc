/*
 * While the primary button is held, turns this object each frame so its x-axis points at the
 * pointer. This happens only when the pointer's world x is greater than -3. Example: a direction
 * of (1,1) gives Atan2 of 45 degrees about z.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MachineGunMOve : MonoBehaviour {
	Vector2 mypos;
	Vector2 target;

	bool mouseDown = false;
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
		
			mouseDown = true;
		}
		
		if (Input.GetMouseButtonUp (0)) {
			
			mouseDown = false;
		}
		
		
		if (mouseDown){
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x>-3){
				target = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mypos = transform.position;
				
				Vector2 direction = target - mypos;
				direction = direction.normalized;
				
				Quaternion rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg);
				transform.rotation = rotation;
			}
		}
	}
}
