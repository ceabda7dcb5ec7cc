using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;

public class Total_score_plate : MonoBehaviour {

    private Text t;
    Manager m;
    public string s;
    int totalScore=0;
    public JSONNode scores;
	// Use this for initialization
	void Start () {

        m = GameObject.Find("m").GetComponent<Manager>();
        t = this.GetComponent<Text>();
        string url = ApiLoad.getApiURL() + "/api/v1/gettopscoresbyuser/" + PlayerPrefs.GetString("customerUUID");

        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
    }
	
	// Update is called once per frame
	void Update () {
        // Rewritten every frame, so it shows 0 until the request completes.
        t.text =  s + totalScore.ToString();
	}
    /// <summary>
    /// Adds up every score entry for this user; totalScore is never reset, so each response is
    /// added to what is already there.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK: " + www.text);
            var reader = JSON.Parse(www.text);
            if (reader["success"].Value == "true")
            {
                scores = reader["user_scores"];
                for (int i = 0; i < scores.Count; i++)
                {
                    totalScore += scores[i]["score"].AsInt;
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
