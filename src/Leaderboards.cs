/*
 * Each button plays the click through Manager and loads MainMenu or Leaderboard_Local, finding
 * Manager again on every click.
 */
using UnityEngine;

public class Leaderboards : MonoBehaviour {
    private Manager m;
	public void OnBackClick(){
		m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
		Application.LoadLevel ("MainMenu");
	
	
	}


    public void onLocalClick() {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
        Application.LoadLevel("Leaderboard_Local");
    
    }
}
