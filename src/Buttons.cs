/*
 * Makes a sprite act as a button. Pressing over it swaps in the pressed sprite. Releasing restores
 * the normal sprite, and if the release is still over it, loads LevelToBeloaded.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	public string LevelToBeloaded;
	public Sprite normal;
	public Sprite pressed;

	// Use this for initialization
	void Start () {
		// normal is always taken from the renderer at start, replacing any Inspector value. If no
		// pressed sprite is set, pressing shows no change.
		normal = this.gameObject.GetComponent<SpriteRenderer> ().sprite;
		if (pressed == null) {
			pressed = this.gameObject.GetComponent<SpriteRenderer> ().sprite;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Physics.Raycast hits only 3D colliders, so the object needs one to react.
			if(Physics.Raycast(ray,out hit)){
				if (hit.transform.gameObject == this.gameObject) {
					this.gameObject.GetComponent<SpriteRenderer> ().sprite = pressed;
				}
			}
		
		}

		if (Input.GetMouseButtonUp (0)) {
			this.gameObject.GetComponent<SpriteRenderer> ().sprite = normal;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){
				if (hit.transform.gameObject == this.gameObject) {
					Application.LoadLevel (LevelToBeloaded);
				}
			}
		}
	
	}
}
