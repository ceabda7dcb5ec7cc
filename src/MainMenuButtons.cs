/*
 * Main menu handlers. Start sets the login and sound icons from PlayerPrefs and Manager.lMusic.
 * Click handlers play the click sound and load scenes, and the login button either opens the Login
 * scene or logs out through the API. Logout waits for the server reply, clears local state on
 * success and reloads the current scene either way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
using System.Text;

public class MainMenuButtons : MonoBehaviour {
	Manager m;
	public Sprite inn;
	public Sprite outt;
	public Image Login_button;

	public Sprite soundOn;
	public Sprite soundOff;
	public Image soundButton;
	/// <summary>
	/// lMusic true means music is off. Turning it true silences and stops audBG, and turning it
	/// false plays audBG at volume 0.01. The new value is saved and the icon updated.
	/// </summary>
	public void soundclick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		if (m.lMusic == false ) {
			m.lMusic = true;
			m.audBG.volume = 0;
			m.audBG.Stop ();

			m.Save ();
		} else if (m.lMusic == true ) {
			m.lMusic = false;
			m.audBG.volume = 0.01f;
			m.audBG.Play ();

			m.Save ();		
		}

		if (m.lMusic == true) {
			soundButton.sprite = soundOff;
		} else {
			soundButton.sprite = soundOn;
		}
	}
	void Start()
	{
		// m must be set here because WaitForRequest uses it after logout without looking it up.
		m = GameObject.Find ("m").GetComponent<Manager> ();
		if (PlayerPrefs.GetInt ("logged_in") == 0) {
			Login_button.sprite = inn;
		} else {
			Login_button.sprite = outt;
		}

		// When music is off the soundOff icon is shown. Otherwise audBG is started at volume 0.01.
		if (m.lMusic == true) {
			soundButton.sprite = soundOff;
		} else {
			soundButton.sprite = soundOn;
			m.audBG.Play ();
			m.audBG.volume = 0.01f;
		}
	}

	public void onLeaderboardsClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Leaderboard");
	}
	public void onInstructionClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Instructions");
	}
	public void onLoginClick()
	{
		if (PlayerPrefs.GetInt ("logged_in") == 0) {
			m = GameObject.Find ("m").GetComponent<Manager> ();
			m.ClickPlay ();
			Application.LoadLevel ("Login");
		} else {

			SubmitLogout ();
		}

	}
	public void onPlayclick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("MapSelection");
	}
	void SubmitLogout()
	{
		string url = ApiLoad.getApiURL () + "/api/v1/logout?customerUUID=" + PlayerPrefs.GetString ("customerUUID");

		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}
	IEnumerator WaitForRequest(WWW www){
		yield return www;

		if (www.error == null) {
			Debug.Log ("WaitForRequest OK: " + www.text);
			JSONNode reader = JSON.Parse (www.text);
			Debug.Log ("in not logged out script");
			// Only a JSON success of true marks the player logged out and resets the Manager. The
			// scene reloads in every case, so the login icon is set again from PlayerPrefs.
			if (reader["success"].AsBool == true) {
				PlayerPrefs.SetInt ("logged_in", 0);
				m.Reset ();
			}
		} else {
			string error = "WaitForRequest ERROR: " + www.error;
			Debug.LogError (error);
		}
		Application.LoadLevel (Application.loadedLevel); 
	}
}
