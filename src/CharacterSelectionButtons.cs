/*
 * Navigation handlers for the character selection screen. Each one fetches the Manager, calls
 * ClickPlay and loads a scene by name. The login button loads the Login scene, or hands off to
 * SideBarScript when the player is already logged in.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class CharacterSelectionButtons : MonoBehaviour {
	Manager m;
	public Image loginButton;
	public Sprite loggedIn;
	public Sprite loggedOut;
	public SideBarScript s;


	void Start(){
		// A logged_in value of 1 shows the logged-out sprite and halves this object's width. Any
		// other value, including the default 0, shows the logged-in sprite at full scale.
		if(PlayerPrefs.GetInt("logged_in") == 1){
			loginButton.sprite = loggedOut;
			this.transform.localScale = new Vector3(0.5f, 1f, 1f);
		} else{
			loginButton.sprite = loggedIn;
			this.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public void onLeaderboardClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Leaderboard");
	}
	public void onPlayClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Loading");

	}
	public void onBackButtonClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("MapSelection");
	}

	public void onFireArmClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Weapon");
	}
	public void onTargetClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Targets");
	}
	public void onLoginClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		// A logged-in player stays on this screen; SideBarScript handles the click.
		if(PlayerPrefs.GetInt ("logged_in") == 1){
			s.OnLoginButtonCLicked ();
		}
		else{
			Application.LoadLevel ("Login");
		}
	}
	public void onLevelClick()
	{

		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("stageSelection");
	}
}
