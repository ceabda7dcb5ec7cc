/*
 * Click handler that calls the Manager's ClickPlay and then loads the scene named by LeveltoLoad.
 */
using UnityEngine;

public class BackButtonScript : MonoBehaviour {
	public string LeveltoLoad;
	Manager m;
	public void onBackClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel (LeveltoLoad);
	}

}
