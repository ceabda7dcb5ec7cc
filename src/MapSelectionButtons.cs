/*
 * Map screen handlers. The stages button starts the background animation and stops dropLike
 * catching raycasts. The other handlers call ClickPlay and load CharacterSelection or MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class MapSelectionButtons : MonoBehaviour {
	public Animator BGAnimator;
	Manager m;
	public Image dropLike;
	public void onStagesButtonCLick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		dropLike.raycastTarget = false;
		BGAnimator.SetBool ("startAnim", true);
	}
	public void OnLevelbuttonClick()
	{
		
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("CharacterSelection");
	}
	public void onBackButtonClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("MainMenu");
	}

}
