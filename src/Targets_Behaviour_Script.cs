/*
 * A shootable target. A collider tagged "Bullet" adds Score to both the stage's score and its
 * nugget count, shows floating "+Score" texts and plays the blast animation. It also turns off the
 * target's own BoxCollider2D until RenewFunction turns it back on RenewTime seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Targets_Behaviour_Script : MonoBehaviour {
	public int RenewTime;
	Animator anim;

	//Score Disappear
	public GameObject Scored;
	public GameObject Nuggeted;
	public int Score;

	StageManager sm;

	//For Sound
	public AudioClip hitted;
	Manager m;

	void Start () {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		anim = gameObject.GetComponent<Animator> ();
		anim.SetBool ("blast", false);

		sm = GameObject.Find ("StageManager").GetComponent<StageManager> ();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Bullet") {
			//SoundEffects
			m.PlaySound (hitted);
			sm.NuggetNumber += Score;
			sm.lScore += Score;
			ShowStuff (Score, Score);

			anim.SetBool ("renew", false);
			anim.SetBool ("blast", true);
			// Turned off so the same target cannot score again before it renews.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (RenewFunction ());
		}
	}

	void ShowStuff(int points, int nuggets) {
		GameObject nScored = Instantiate (Scored, transform.position, Quaternion.identity) as GameObject;
		GameObject nNuggeted = Instantiate (Nuggeted, transform.position, Quaternion.identity) as GameObject;
		nScored.transform.SetParent (GameObject.Find ("Canvas").transform);
		nNuggeted.transform.SetParent (GameObject.Find ("Canvas").transform);
		// SetParent keeps the world transform by default, so local scale is reset to 1 under the
		// Canvas.
		nNuggeted.transform.localScale = nScored.transform.localScale = new Vector3(1f,1f,1f);
		nScored.GetComponent<Text> ().text = "+" + points.ToString ();
		nNuggeted.GetComponent<Text> ().text = "+" + nuggets.ToString ();
		DoNuggets ();

	}

	/// <summary>
	/// Picks the gold sprite in steps of 50 nuggets: 120 shows Goldlvl2, and at 200 or more the
	/// sprite is left as it was.
	/// </summary>
	void DoNuggets() {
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

	IEnumerator RenewFunction() {
		// After the wait, the renew animation plays and the target can be hit again.
		yield return new WaitForSeconds (RenewTime);
		anim.SetBool ("blast", false);
		anim.SetBool ("renew", true);
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;
	}
}
