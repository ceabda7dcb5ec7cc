/*
 * Sends a password-recovery request for the entered email and shows the server's reply in a text
 * field before returning to the main menu. SubmitMessage builds the request and hands it to a
 * coroutine that waits for the response.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;

public class RecoverPassword : MonoBehaviour {
    public InputField email;
    public string email_string;
    public Text t;

    public void SubmitMessage () {
        email_string = email.text;
      
        string url = ApiLoad.getApiURL() + "/api/v1/forgot_password?email="+WWW.EscapeURL(email_string);
            WWWForm form = new WWWForm();
            form.AddField("email",email_string);
         
        
        // Because a form is passed, WWW sends a POST, and the email goes both in the escaped query
        // string and as a form field.
        var www = new WWW(url,form);
        StartCoroutine(WaitForRequest(www));

    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK: " + www.text);
            var reader = JSON.Parse(www.text);


            // Success is compared as a string, so only the value "true" counts; any other reply
            // shows the fixed error text.
            if (reader["success"].Value == "true")
            {
                t.color = Color.green;
                t.text = reader["message"];
                yield return new WaitForSeconds(1.0f);
                Application.LoadLevel("MainMenu");
               
            }
            else {
                t.color = Color.red;

                t.text = "Sorry We cannot connect you at this moment, Please try again later";
                yield return new WaitForSeconds(1.0f);   
                Application.LoadLevel ("MainMenu");
            }
        }
        else
        {
            // On a network error the message is only logged, and the scene stays loaded.
            string error = "WaitForRequest ERROR: " + www.error;
            Debug.LogError(error);
        }
       
    }
}
