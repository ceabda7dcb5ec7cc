/*
 * Drives the target shop. UpdateTexts labels each target from m.lTargetPrice, where -10 means
 * owned but not selected, 0 means selected and any other value is the price to pay. TargetButton
 * sets x and opens the confirmation, after which OnGunPurchase pays in nuggets, or
 * UseCodePopDisplay and SubmitMessage redeem a code over the network. Both paths set the price to
 * 0, make x the current target, save, relabel and start that target's video. Popups are shown at
 * the Canvas position and hidden by parking them off-screen.
 */
using System.Collections.Generic; 
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;

public class TargetSelection : MonoBehaviour {
	public Text[] TargetPriceText;
	public Image[] TargetBackImage;
	Manager m;
	public GameObject BuyCoinPop;
	public GameObject ConfermationPop;
	public GameObject UseCodePop;
	public Image CurrentGUn;
	public Text Pricetext;
	public Text t;
	public InputField codef;
	/// <summary>
	/// Index of the target being bought or redeemed, set by TargetButton from the button name.
	/// </summary>
	public int x;
	public Color s;

	/// <summary>
	/// Sent as for_what in the code request and indexed by x; only indices 0 to 3 exist, already
	/// escaped for a query string.
	/// </summary>
	string[] TargetStringIdentifiers = new string[]{"Sure%20Shot","Salute","RC%20Plane","Unlimited%20Ammo"};

	/// <summary>
	/// Video per target, indexed by x; the fifth entry is empty.
	/// </summary>
	public string[] urrl = new string[]{"http://www.gamesite.example/gr-images/app-videos/target01.mp4",
			"http://www.gamesite.example/gr-images/app-videos/target02.mp4",
			"http://www.gamesite.example/gr-images/app-videos/target04.mp4",
			"http://www.gamesite.example/gr-images/app-videos/target03.mp4", ""
	};
	// Use this for initialization
	void Start () {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		UpdateTexts ();
	}

	/// <summary>
	/// Plays only when some network is reachable; otherwise nothing happens.
	/// </summary>
	public void WatchVideo(string url) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Handheld.PlayFullScreenMovie (url, Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
		}
	}

	private IEnumerator PlayStreamingVideo(string url)
	{
		Handheld.PlayFullScreenMovie (url, Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Debug.Log ("Video playback completed.");
	}

	public void SubmitMessage() {
		// The code is sent twice, escaped in the query string and again in the form body.
		string url = ApiLoad.getApiURL () + "/api/v1/code_redem?code=" + WWW.EscapeURL (codef.text) + "&for_what=" + TargetStringIdentifiers[x];
		WWWForm form_data = new WWWForm ();
		form_data.AddField ("code", codef.text);
		WWW www = new WWW (url, form_data);
		StartCoroutine (WaitForRequest (www));
	}

	/// <summary>
	/// On success "true" the target is unlocked as if bought and its video starts. Any other reply
	/// shows a red message for one second, then closes the code popup. A transport error is only
	/// logged.
	/// </summary>
	IEnumerator WaitForRequest(WWW www) {
		yield return www;
		// check for errors
		if (www.error == null){
			Debug.Log("WaitForRequest OK: " + www.text);
			var reader = SimpleJSON.JSON.Parse(www.text);
			if (reader["success"].Value == "true") {
				t.color = Color.green;
				t.text = reader["message"];
				m = GameObject.Find ("m").GetComponent<Manager> ();
				m.ClickPlay ();
				m.lTargetPrice [x] = 0;
				m.lcurrentTarget = x;
				m.Save ();
				GameObject.Find ("TargetSelection").GetComponent<TargetSelection> ().UpdateTexts ();
				UseCodePop.transform.position = new Vector3 (8000f, 0f, 0f);
				ConfermationPop.transform.position = new Vector3 (8000f, 0f, 0f);
				Handheld.PlayFullScreenMovie (urrl[x], Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
			} else {
				t.color = Color.red;
				t.text = "Sorry We cannot connect you at this moment, Please try again later";
				yield return new WaitForSeconds(1.0f);
				UseCodePop.transform.position = new Vector3 (8000f, 0f, 0f);
			}
		}
		else{
			string error = "WaitForRequest ERROR: " + www.error;
			Debug.LogError(error);
		}
	}
	
	/// <summary>
	/// Needs m.lTargetPrice to have at least as many entries as TargetPriceText; a price of 500
	/// reads "BUY FOR 500".
	/// </summary>
	public void UpdateTexts() {
		for (int i = 0; i < TargetPriceText.Length; i++) {
			if (m.lTargetPrice [i] == -10) {
				TargetPriceText [i].text = "Available";
			} 
			else if (m.lTargetPrice [i] == 0) {
				TargetPriceText [i].text = "SELECTED";
			} 
			else {
				TargetPriceText [i].text = "BUY FOR " + m.lTargetPrice [i].ToString ();
			}
		}
	}

	public void onPlayClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Loading");
	}

	public void onBackClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("CharacterSelection");
	}

	public void OnGunPurchase() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		// Deducts by giving a negative amount, then reads the balance back so lCoins matches the
		// inventory: 1200 coins and a price of 500 leave 700.
		if (m.lCoins >= m.lTargetPrice [x]) {
			StoreInventory.GiveItem ("Nuggets", -(m.lTargetPrice [x]));
			m.lCoins = StoreInventory.GetItemBalance ("Nuggets");
			m.lTargetPrice [x] = 0;
			m.lcurrentTarget = x;
			m.Save ();
			GameObject.Find ("TargetSelection").GetComponent<TargetSelection> ().UpdateTexts ();
			ConfermationPop.transform.position = new Vector3 (8000f, 0f, 0f);
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				Handheld.PlayFullScreenMovie (urrl[x], Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
			}
		}  
		else {
			// Not enough coins: the confirmation closes and the buy-coins popup opens.
			ConfermationPop.transform.position = new Vector3 (8000f, 0f, 0f);
			BuyCoinPop.transform.position = GameObject.Find ("Canvas").transform.position;
		}
	}

	/// <summary>
	/// Parks both other popups so only the code entry shows.
	/// </summary>
	public void UseCodePopDisplay() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		ConfermationPop.transform.position = new Vector3 (8000f, 0f, 0f);
		BuyCoinPop.transform.position = new Vector3 (8000f, 0f, 0f);
		UseCodePop.transform.position = GameObject.Find ("Canvas").transform.position;
	}

	public void Cancel() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		UseCodePop.transform.position = new Vector3 (8000f, 0f, 0f);
	}

	public void NotNow() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		ConfermationPop.transform.position = new Vector3 (8000f, 0f, 0f);
	}

	public void KeepPlaying() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		BuyCoinPop.transform.position = new Vector3 (8000f, 0f, 0f);
	}
}
