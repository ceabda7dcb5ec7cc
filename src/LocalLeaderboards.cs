/*
 * On Start, requests the top scores for the customerUUID in PlayerPrefs. On success, it appends
 * the first ten "score" values to the text, one per line. A network error is only logged, and a
 * reply without success "true" leaves the text unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class LocalLeaderboards : MonoBehaviour {
    private Manager m;
	public Text LeaderBoardsText;
	public JSONNode scores;
	public void OnBackClick(){

		// Uses the Manager set in Start, so Start must have run before this button works.
		m.ClickPlay();
		Application.LoadLevel ("Leaderboard");
		
	}


	void Start () {

		m = GameObject.Find("m").GetComponent<Manager>();
		m.ClickPlay ();
		string url = ApiLoad.getApiURL()+"/api/v1/gettopscoresbyuser/"+PlayerPrefs.GetString("customerUUID");
	
	
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}

	IEnumerator WaitForRequest(WWW www)
	{  
		yield return www;   
		// www.isDone is now true.
		// check for errors
		if (www.error == null)
		{
			Debug.Log("WaitForRequest OK: " + www.text);
			// show the highscores
			
			var reader = JSON.Parse(www.text);
		

			if(reader["success"].Value == "true"){
				scores = reader["user_scores"];
				// Reads exactly ten entries and appends to any text already present.
				for (int i = 0; i < 10; i++) {
				
					LeaderBoardsText.text+= "\n" + scores[i]["score"];
				
				}
			}

		}
		else
		{
			string error = "WaitForRequest ERROR: " + www.error;
			Debug.LogError(error);
		}
	}

}
