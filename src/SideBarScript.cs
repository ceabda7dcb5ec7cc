/*
 * Runs a slide-out side menu: it shows or hides the panel, greets the user from the saved login
 * state, and turns each button into a click sound plus a scene load. Each handler looks up the
 * persistent Manager by the name "m" when it is clicked. Logging out sends a request to the API.
 * On success it clears the login flag and resets the Manager's saved progress, and in every case
 * it then reloads the current scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;
using Soomla.Store;
public class SideBarScript : MonoBehaviour {

    public bool IsOut;
    Manager m;
    public Text Welocme_note;
    public Text LoginButtonText;
	void Start () {
        // Parks the parent panel off-screen at x = 5000, so the menu starts hidden until
        // onActiveClick brings it in.
        transform.parent.position = new Vector3(5000, 0, 0);
        IsOut = false;
        // A logged_in value of 1 in PlayerPrefs marks a logged-in user; the username and customer
        // UUID come from the same store.
        if (PlayerPrefs.GetInt("logged_in") == 1)
        {
            Welocme_note.text = "Welcome " + PlayerPrefs.GetString("username");
            LoginButtonText.text = "Logout";
        }
        else
        {
            Welocme_note.text = "Welcome User";
            LoginButtonText.text = "LOGIN";
        }
	}
	
    public void OnLead()
    {
       m=GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
        Application.LoadLevel("Leaderboard");
    }

    public void OnLoginButtonCLicked()
    {
        // Stored in the field so that the logout coroutine can call Reset on it once the reply
        // arrives.
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
        if (PlayerPrefs.GetInt("logged_in") == 1)
        {
            string url = ApiLoad.getApiURL() + "/api/v1/logout?customerUUID=" + PlayerPrefs.GetString("customerUUID");
            var www = new WWW(url);
            StartCoroutine(WaitForRequest(www));
        }
        else
        {
            Application.LoadLevel("Login");
        }
    }
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK: " + www.text);
            var reader = JSON.Parse(www.text);


            // Only a success reply clears the flag; a failure reply leaves the user logged in.
            if (reader["success"].AsBool)
            {
                PlayerPrefs.SetInt("logged_in",0);
                LoginButtonText.text = "Login";
                Welocme_note.text = "Welcome User";

                m.Reset();



            }
        }
        else
        {
            string error = "WaitForRequest ERROR: " + www.error;
            Debug.LogError(error);
        }
        // Runs after every outcome, errors included, so Start reads the login state again.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void onActiveClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
        if (IsOut)
        {
            // Hiding sets the parent's world position, while showing zeroes its local position.
            transform.parent.position = new Vector3(5000,0, 0);
            IsOut = false;
        }
        else
        {
            IsOut = true;
            transform.parent.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

        public void onGameQuitClick()
    {
        // Started by name, so the string must match the coroutine's method name; the app quits two
        // seconds later.
        StartCoroutine("DelayedQuit");
     }

    IEnumerator DelayedQuit()
    {

        yield return new WaitForSeconds(2f);
        Application.Quit();

    }

    public void OnSignupClick()
    {
        Application.OpenURL("https://www.shooter-site.example/login-new");
    }

    public void onWelcomeClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("MainMenu");

    }

    public void onHowtoPlayClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("Instructions");

    }

    public void onGameMapClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("MapSelection");

    }

    public void onMyAccountClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
        // Logged-in users go to the account scene, and everyone else goes to Login.
        if (PlayerPrefs.GetInt("logged_in") == 1)
        {
            Application.LoadLevel("my_account");
            
        }
        else {
            Application.LoadLevel("Login");

            
        }
    }

    public void onBuyCoinsClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("Buycoins");

    }

    public void onSettingsClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("GameSettings");

    }

    public void onContactUsClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("ContactUs");

    }

    public void onABoutClick()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();

        Application.LoadLevel("AboutGame");
    }
}
