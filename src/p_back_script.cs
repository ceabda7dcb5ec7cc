using UnityEngine;

public class p_back_script : MonoBehaviour {
	
	
	public string l = "MainMenu";
	
	// Update is called once per frame
	void Update () {
	
	// Escape, which is also the Android back button, loads the scene named in l.
	if(Input.GetKeyDown(KeyCode.Escape)){
		Application.LoadLevel(l);
	}
	
	}
}
