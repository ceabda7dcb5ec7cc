/*
 * Fetches the overall top scores from the API and writes them into one Text as a two-column table:
 * a header, then one line per entry with username and score separated by eight tabs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class topscores : MonoBehaviour {
    public JSONNode scores;
    public Text HighScores;
    string breaks;

	// Use this for initialization
	void Start ()
	{
	    breaks ="\t\t\t\t\t\t\t\t";
        HighScores.text = "UserName" + breaks +"Highest Scores\n";
        string url = ApiLoad.getApiURL() + "/api/v1/gettopscores";

        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
    }

    void MyScore()
    {
        // Loads the scene by build index, not by scene name.
        Application.LoadLevel(9);      
    }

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
                    // Rows are appended in the order the server returns them; nothing is sorted
                    // here.
                    HighScores.text = HighScores.text + "\n" + (string)scores[i]["username"] + breaks + (string)scores[i]["score"];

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
