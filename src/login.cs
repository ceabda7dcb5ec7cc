/*
 * Posts the typed username and password as a form to the API login endpoint and reports progress
 * in login_status. On success it stores the returned account fields in PlayerPrefs and sets
 * logged_in to 1, which other scripts read later. It then either loads MainMenu or, when lec is a
 * single space, hides this panel, shows the win popup and submits the last bullet's score.
 * Failures show the server's error or a connection message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class login : MonoBehaviour
{
    public Text login_status;
    public InputField uname;
    public InputField pass;
    public string lec;

    string username = string.Empty;
    string password = string.Empty;
    void Start()
    {
        // Hidden until a submit, so no status shows before the first attempt.
        login_status.enabled = false;
    }

    public void SubmitName()
    {
        username = uname.text;
        password = pass.text;
        login_status.text = "Logging please wait";
        login_status.color = Color.green;
        login_status.enabled = true;
        string url = ApiLoad.getApiURL() + "/api/v1/login";

        WWWForm form = new WWWForm();
        form.AddField("username", username);
        form.AddField("password", password);
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www ;
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK");
            var reader = JSON.Parse(www.text);
            if (reader["success"].Value == "true")
            {

                login_status.text = "Logged in successfully!";
                login_status.color = Color.green;
                login_status.enabled = true;
                PlayerPrefs.SetInt("logged_in", 1);
                PlayerPrefs.SetString("customerUUID", reader["customerUUID"]);
                PlayerPrefs.SetString("sessionUUID", reader["sessionUUID"]);
                PlayerPrefs.SetString("emailAddress", reader["emailAddress"]);
                PlayerPrefs.SetString("username", reader["username"]);
                PlayerPrefs.SetString("firstName", reader["firstName"]);
                PlayerPrefs.SetString("lastName", reader["lastName"]);
                Debug.Log(PlayerPrefs.GetString("customerUUID"));
                // Any lec other than a single space leaves for MainMenu; a single space keeps the
                // player in this scene so the score can be submitted right after logging in.
                if (lec != " ")
                {
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    // Moves the login panel's parent far off-screen at x 5000 rather than
                    // disabling it, and centres winpop on the Canvas.
                    this.transform.parent.transform.position = new Vector3(5000, 0, 0);
                    GameObject.Find("Canvas").transform.FindChild("winpop").transform.position = GameObject.Find("Canvas").transform.position;
                    GameObject.Find("lastBullet").GetComponent<BulletScript>().submitScore();
                }
            }
            else
            {
                login_status.color = Color.red;
                // Shows the server's error text.
                login_status.text = reader["error"];
                login_status.enabled = true;
            }
        }
        else
        {
            // login_status stays enabled from SubmitName, so the connection message replaces the
            // waiting text.
            string error = "WaitForRequest ERROR: " + www.error;
            Debug.LogError(error);
            login_status.color = Color.red;
            login_status.text = "Sorry We cannot connect you at this moment, Please try again later";
        }
    }
    public void OnSignupClick()
    {
        Application.OpenURL("https://www.gamesite.example/login-new");
    }

    public void OnForgetClick()
    {
        Application.LoadLevel("forgot");
    }
}
