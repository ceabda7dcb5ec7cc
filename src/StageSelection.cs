/*
 * Two scene buttons: each calls ClickPlay on the Manager of the object named "m", then loads the
 * Loading or CharacterSelection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;

public class StageSelection: MonoBehaviour {

	/** Public Variables **/
	Manager m;

	public void OnPlayCLick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Loading");
	}

	public void onBackButtonClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("CharacterSelection");
	}
}
