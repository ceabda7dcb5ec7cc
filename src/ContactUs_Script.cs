/*
 * Collects name, message and email from input fields and posts them to the contact API, along with
 * the address stored in PlayerPrefs under "emailAddress". A JSON reply with success "true" shows a
 * green thanks; any other reply shows a red notice. Either way the form is hidden, the note stays
 * for one second and MainMenu loads. A network error is only logged and leaves the form on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class ContactUs_Script : MonoBehaviour {
	public InputField Name;
	public InputField Message;
	public InputField Email;
	public string name_string;
	public string message_string;
	public string email_string;
	public GameObject all;
	public Text t;

	

	/// <summary>
	/// Only spaces are replaced, and only for the query string; the email is used as typed.
	/// </summary>
	void RemoveSpaces(){
		name_string = name_string.Replace (" ", "%20");
		message_string = message_string.Replace (" ", "%20");
	}

	public void SubmitMessage(){
		name_string = Name.text;
		message_string = Message.text;
		email_string = Email.text;
		RemoveSpaces ();
		// The query uses the space-replaced name and message, while the form fields below take the
		// raw field text.
		string url = ApiLoad.getApiURL()+"/api/v1/contact_us?email="+email_string+"&full_name="+name_string+"&message="+message_string+"&logged_user="+PlayerPrefs.GetString("emailAddress");
	
		WWWForm form = new WWWForm();
		form.AddField ("email", email_string);
		form.AddField ("full_name", Name.text);
		form.AddField ("message", Message.text);
		form.AddField ("logged_user", PlayerPrefs.GetString ("emailAddress"));
		WWW www = new WWW(url,form);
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

			var reader = JSON.Parse(www.text);


			if(reader["success"].Value == "true"){
				all.gameObject.SetActive (false);
				t.color = Color.green;
				t.text = "Thank You for Contacting Us";
				yield return new WaitForSeconds (1);
				Application.LoadLevel ("MainMenu");
			}
			else {
				t.color = Color.red;
				t.text = "Sorry We cannot connect you at this moment, Please try again later";
				all.gameObject.SetActive (false);
				yield return new WaitForSeconds (1);
				Application.LoadLevel ("MainMenu");


			}

		}
		else
		{
			string error = "WaitForRequest ERROR: " + www.error;
			Debug.LogError(error);
		}
	}
} 
