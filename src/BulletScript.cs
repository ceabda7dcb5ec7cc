/*
 * Handles a fired bullet from spawn to impact, reading and writing the shared StageManager and
 * Manager. Start ejects a shell from the character, and each collision runs DoDamageToBalloons.
 * Black balloons cost points. Ring balloons are blasted and add points and nuggets, and ShowStuff
 * shows floating +score and +nugget labels. For character 4, BazookaBlast also blasts the two
 * neighbouring balloons. A target hit ends the stage in AfterWin, which credits the store, submits
 * the score, updates progress and saves. Renaming the bullet on a hit frees BazookaScript to fire
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using SimpleJSON;
using Soomla.Store;

public class BulletScript : MonoBehaviour {
	StageManager sm;
	Manager m;
	/// <summary>
	/// Label prefab used for the score text and, coloured red, for the black-balloon penalty.
	/// </summary>
	public GameObject Scored;
	public GameObject Nuggeted;
	public GameObject shell;
	// Use this for initialization
	void Start () {

		m = GameObject.Find ("m").GetComponent<Manager> ();

		sm = GameObject.Find ("StageManager").GetComponent<StageManager> ();
		// Only a character with an "s" child ejects a shell, thrown up and to the right at (1, 5).
		if (GameObject.Find ("character").transform.FindChild ("s") != null) 
		{
			Vector3 pos = GameObject.Find ("character").transform.FindChild ("s").transform.position;
			GameObject Shell = Instantiate (shell, pos, Quaternion.identity) as GameObject;
			Shell.GetComponent<Rigidbody2D> ().velocity = new Vector3 (1, 5, 0);
		}
	}
		
	public void submitScore()
	{

		int score = 0;
		for (int i = 0; i < 9; i++) {
			score = score + m.lHighScore [i];
		}

		// Logged-in players post this stage's lScore, with the level sent 1-based (index 0 is sent
		// as 1). Otherwise the login popup is moved to the canvas centre to show it.
		if (PlayerPrefs.GetInt ("logged_in") == 1) {

			string url = ApiLoad.getApiURL () + "/api/v1/savescore";
			WWWForm form = new WWWForm ();
			form.AddField ("customerUUID", PlayerPrefs.GetString ("customerUUID"));
			form.AddField ("score", sm.lScore);
			form.AddField ("level", m.lCurrentLevel + 1);

			Debug.Log ("reporting score" + sm.lScore.ToString ());
			Debug.Log ("reporting level" + (m.lCurrentLevel + 1).ToString ());

			WWW www = new WWW (url, form);

			StartCoroutine (WaitForRequest (www));
		} else {
			sm.loginPop.transform.position = GameObject.Find ("Canvas").transform.position;
		}


	}

	/// <summary>
	/// Waits for the post. Only a JSON "success" field equal to the string "true" changes anything:
	/// a note is appended to the debug text sm.d.
	/// </summary>
	IEnumerator WaitForRequest(WWW www){
		yield return www;

		if (www.error == null) {
			Debug.Log ("WaitForRequest OK: " + www.text);
			JSONNode reader = JSON.Parse (www.text);

			if (reader["success"].Value == "true") {
				Debug.Log ("reporting score" + sm.lScore.ToString ());
				Debug.Log ("reporting level" + m.lCurrentLevel);
				sm.d.text = sm.d.text + "reporting score" + sm.lScore.ToString ();
			}
		} else {
			string error = "WaitForRequest ERROR: " + www.error;
		}
	}

	/// <summary>
	/// Damage runs as a coroutine so that ring hits can wait 1.5 s before destroying objects.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{

		StartCoroutine (DoDamageToBalloons(other.gameObject));

	}


	/// <summary>
	/// Spawns two labels at the bullet's position under the Canvas and resets their scale to 1
	/// after reparenting. It then refreshes the gold sprite.
	/// </summary>
	void ShowStuff(int score, int nuggets)
	{
		GameObject sc = Instantiate (Scored, transform.position, Quaternion.identity) as GameObject;
		GameObject nu = Instantiate (Nuggeted, transform.position, Quaternion.identity) as  GameObject;

		sc.transform.SetParent (GameObject.Find ("Canvas").transform);
		nu.transform.SetParent (GameObject.Find ("Canvas").transform);
		nu.transform.localScale = sc.transform.localScale = new Vector3(1,1,1);
		sc.GetComponent<Text> ().text = "+" + score.ToString ();
		nu.GetComponent<Text> ().text = "+" + nuggets.ToString ();

		DoNuggets ();
	}
	/// <summary>
	/// Picks the gold sprite in steps of 50 raw nuggets. For example, 120 gives Goldlvl2. At 200 or
	/// more the sprite is left unchanged.
	/// </summary>
	void DoNuggets()
	{
		if (sm.NuggetNumber < 50) {
			sm.Gold.sprite = sm.Goldlvl0;
		} else if (sm.NuggetNumber < 100) {
			sm.Gold.sprite = sm.Goldlvl1;
		} else if (sm.NuggetNumber < 150) {
			sm.Gold.sprite = sm.Goldlvl2;
		} else if (sm.NuggetNumber < 200) {
			sm.Gold.sprite = sm.Goldlvl3;
		}
	}
	IEnumerator DoDamageToBalloons(GameObject other)
	{
		// A black hit subtracts blackPointReduction, shows it as a red label and calls
		// SpawnBlack(1). The bullet is destroyed at once, which also ends this coroutine.
		if (other.gameObject.name == "black")
		{
			gameObject.name = "l";
			m.PlaySound (m.BlackHit);
			sm.black = 1;
			GameObject penalty = Instantiate (Scored, transform.position, Quaternion.identity) as GameObject;
			penalty.transform.SetParent (GameObject.Find ("Canvas").transform);

			penalty.transform.localScale = new Vector3(1,1,1);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			penalty.GetComponent<Text> ().text = "-" + sm.blackPointReduction.ToString ();
			penalty.GetComponent<Text> ().color = Color.red;
			sm.lScore = sm.lScore - sm.blackPointReduction;
			sm.SpawnBlack (1);
			Destroy (gameObject);
		}
		else if (other.gameObject.name == "Target") {
			// The target's blast animation plays only when ZombieLeft is set. AfterWin runs either
			// way.
			if (sm.ZombieLeft) {
				other.GetComponent<Animator> ().SetBool ("blast", true);
				other.GetComponent<CircleCollider2D> ().enabled = false;
			}
			AfterWin ();

		}
		else if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.name == "Out") {
			// The bullet is renamed "l" and hidden rather than destroyed. Destroying it here would
			// stop this coroutine before the delayed cleanup.
			gameObject.name = "l";
			m.PlaySound (m.nonBlackBallonn);
			other.GetComponent<Animator> ().SetBool ("blast", true);
			other.GetComponent<CircleCollider2D> ().enabled = false;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			sm.lScore = sm.lScore + sm.OuthitPoints;
			sm.NuggetNumber = sm.NuggetNumber + sm.OutNuggetPoints;
			// CollectedNuggets holds multiplied nuggets that AfterWin gives to the store.
			// NuggetNumber holds raw nuggets that drive the gold sprite.
			sm.CollectedNuggets = sm.CollectedNuggets + ((sm.OutNuggetPoints) * sm.NuggetMultiplier);
			ShowStuff (sm.OuthitPoints, sm.OutNuggetPoints);


			// Character 4 hands cleanup to BazookaBlast, which destroys the neighbours, the hit
			// balloon and this bullet after its own 1.5 s wait.
			if (m.lCurrentCharacter != 4)
			{
				yield return new WaitForSeconds (1.5f);
				Destroy (other.gameObject);
				Destroy (gameObject);
			}
			else 
			{
				StartCoroutine (BazookaBlast (other.gameObject));
			}



		} else if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.name == "Mid") {
			gameObject.name = "l";
			m.PlaySound (m.nonBlackBallonn);
			other.GetComponent<Animator> ().SetBool ("blast", true);
			other.GetComponent<CircleCollider2D> ().enabled = false;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			sm.lScore = sm.lScore + sm.MidHitPoints;
			sm.CollectedNuggets = sm.CollectedNuggets + ((sm.MidNuggetPoints) * sm.NuggetMultiplier);
			sm.NuggetNumber = sm.NuggetNumber + sm.MidNuggetPoints;
			ShowStuff (sm.MidHitPoints, sm.MidNuggetPoints);

			if (m.lCurrentCharacter != 4)
			{
				other.gameObject.name = "black";
				yield return new WaitForSeconds (1.5f);
				Destroy (other.gameObject);
				Destroy (gameObject);
			}
			else 
			{
				StartCoroutine (BazookaBlast (other.gameObject));
				// BazookaBlast reads the balloon's numeric name before its first wait, so this
				// rename does not disturb the neighbour lookup.
				other.gameObject.name = "black";
			}



			

		} else if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.name == "In") {
			gameObject.name = "l";

			m.PlaySound (m.nonBlackBallonn);
			other.GetComponent<Animator> ().SetBool ("blast", true);
			other.GetComponent<CircleCollider2D> ().enabled = false;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;

			sm.lScore = sm.lScore + sm.InHitPoints;
			sm.CollectedNuggets = sm.CollectedNuggets + ((sm.InNuggetPoints) * sm.NuggetMultiplier);
			sm.NuggetNumber = sm.NuggetNumber + sm.InNuggetPoints;
			ShowStuff (sm.InHitPoints, sm.InNuggetPoints);
			if (m.lCurrentCharacter != 4)
			{
				other.gameObject.name = "black";
				yield return new WaitForSeconds (1.5f);
				Destroy (other.gameObject);
				Destroy (gameObject);
			}
			else 
			{
				StartCoroutine (BazookaBlast (other.gameObject));
				other.gameObject.name = "black";
			}


			

		}
		else if(other.gameObject.tag=="KillBullet")
		{
			// A KillBullet surface destroys the bullet without scoring.
			m.PlaySound (m.notDestroable);
			Destroy (gameObject);


		}
		yield return null;
	}
	IEnumerator BazookaBlast(GameObject middle)
	{
	
		Transform ring = middle.transform.parent.transform;
		string up = String.Empty;
		string down = up;
		string name = middle.name;
		GameObject downBalloon = null;
		GameObject upBalloon = null;
		// Balloons in a ring are named "0" to "11", and neighbours wrap around. "0" pairs with
		// "11" and "1", "11" with "10" and "0", and "5" with "4" and "6".
		if (name != "0" && name != "11") {
		 	up = (int.Parse (name) + 1).ToString ();
			down =(int.Parse (name) - 1).ToString ();
		}
		else
		{
			if (name == "0") {
				down = "11";
				up = "1";
			} else if (name == "11") {
				down = "10";
				up = "0";
			}
		}
		Debug.Log (down + "---" + up + "p -- "+ring.name);
		// A neighbour that is already gone is not found and is skipped.
		if (ring.FindChild (down) != null) {
			downBalloon = ring.FindChild (down).gameObject;
			m.PlaySound (m.nonBlackBallonn);
			downBalloon.GetComponent<Animator> ().SetBool ("blast", true);
			downBalloon.GetComponent<CircleCollider2D> ().enabled = false;

			// Neighbours always score with the Out values, whatever ring they are in. Unlike
			// direct hits, they add nothing to CollectedNuggets.
			sm.lScore = sm.lScore + sm.OuthitPoints;
			sm.NuggetNumber = sm.NuggetNumber + sm.OutNuggetPoints;
			ShowStuff (sm.OuthitPoints, sm.OutNuggetPoints );

		}
		if (ring.FindChild (up) != null) {
			upBalloon = ring.FindChild (up).gameObject; 
			m.PlaySound (m.nonBlackBallonn);
			upBalloon.GetComponent<Animator> ().SetBool ("blast", true);
			upBalloon.GetComponent<CircleCollider2D> ().enabled = false;
			sm.lScore = sm.lScore + sm.OuthitPoints;
			sm.NuggetNumber = sm.NuggetNumber + sm.OutNuggetPoints;
			ShowStuff (sm.OuthitPoints, sm.OutNuggetPoints );
		}
		yield return new WaitForSeconds (1.5f);
				
		if (downBalloon != null) {
			Destroy (downBalloon.gameObject);
		}
		if (upBalloon != null) {
			Destroy (upBalloon.gameObject);
		}

		Destroy (middle.gameObject);
		Destroy (gameObject);
	}

	void AfterWin()
	{

		gameObject.name = "l";

		// On the last stage, index 9, with ZombieLeft false, the win and end animations play and
		// the character's second child is hidden.
		if(m.lCurrentLevel == 9 && sm.ZombieLeft == false){
			sm.anim.SetBool ("win", true);
			sm.anim.SetBool ("end", true);

			GameObject.Find ("character").transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			m.PlaySound (m.Win);
		}
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		gameObject.name = "lastBullet";
		// IsGameOver stops background scrolling and bazooka input.
		m.IsGameOver = true;
		sm.lScore = sm.lScore + sm.TargetHitPoints;
		sm.CollectedNuggets = sm.CollectedNuggets + ((sm.TargetNuggetPoints) * sm.NuggetMultiplier);
		// The store is credited with the whole CollectedNuggets total once, after the target bonus
		// is added.
		StoreInventory.GiveItem ("Nuggets", sm.CollectedNuggets);
		sm.NuggetNumber = sm.NuggetNumber + sm.TargetNuggetPoints;

		submitScore ();

		ShowStuff (sm.TargetHitPoints, sm.TargetNuggetPoints);

		// Progress advances only when the furthest unlocked stage is finished. With completed 3
		// and current 3 it becomes 4, while replaying stage 1 leaves it at 3.
		if (m.lStageCompleted <= m.lCurrentLevel) {
			m.lStageCompleted++;
		}
		// Each level keeps the higher of its stored score and this run's lScore.
		if (m.lHighScore [m.lCurrentLevel] < sm.lScore) {
			m.lHighScore [m.lCurrentLevel] = sm.lScore;
		}

		m.Save ();
			
		// The final video plays only on stage 9 with ZombieLeft set and a network connection.
		if (m.lCurrentLevel == 9 && sm.ZombieLeft && Application.internetReachability != NetworkReachability.NotReachable) {
			Handheld.PlayFullScreenMovie ("https://www.arcade-api.example/images/app-videos/final-victory.mp4", Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);

		}


		// Players who are not logged in get no win popup; submitScore has already moved the login
		// popup in for them.
		if (PlayerPrefs.GetInt ("logged_in") == 1) {
			sm.WinPopUp.transform.position = GameObject.Find ("Canvas").transform.position;
		}
	


	}
}
