/*
 * Wires the logout button only when PlayerPrefs marks the player logged in. A click requests the
 * API logout for the stored customerUUID, and a success reply clears logged_in and calls
 * Manager.Reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class logout : MonoBehaviour
{
    Manager m;
    public GameObject logoutbtn;
    void Start()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        if (PlayerPrefs.GetInt("logged_in") == 1)
        {
            // Players who are not logged in get no listener, so the button does nothing.
            logoutbtn.GetComponentInChildren<Button>().onClick.AddListener(() => SubmitLogout());
        }
    }


    void SubmitLogout()
    {

        string url = ApiLoad.getApiURL() + "/api/v1/logout?customerUUID=" + PlayerPrefs.GetString("customerUUID");

        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK: " + www.text);
            var reader = JSON.Parse(www.text);
            Debug.Log("in logged out script");
            // A reply without a true success leaves the flag and state untouched; only the
            // response is logged.
            if (reader["success"].AsBool)
            {
                Debug.Log( "Going to call method reset();");
                PlayerPrefs.SetInt("logged_in", 0);

                m.Reset();
            }
        }
        else
        {
            string error = "WaitForRequest ERROR: " + www.error;
            Debug.LogError(error);
        }
    }
}
