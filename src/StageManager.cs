/*
 * Runs one gameplay stage. Start deals balloon sprites onto three rings, paints some balloons
 * black, spawns the chosen character and starts the countdown. Update then spins the rings and
 * refreshes the score while m.IsGameOver is false. That flag is the shared pause and end switch:
 * the settings screen, login prompt, time-up, loss and win all set it, and the Timer, ring
 * rotation and win check all hold while it is true. Targets_Behaviour_Script adds to lScore and
 * NuggetNumber, and firing, reloading and popup buttons are public methods called from outside.
 * After the last level, StartZombieStage replaces the rings with zombie waves, and AfterWin saves
 * the best score and posts it when logged in.
 */
using System.Collections.Generic; 
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;

public class StageManager : MonoBehaviour {

	/** Public Variables **/
	private Manager m;

	/// <summary>
	/// Balloons still to paint black; SpawnBlack lowers it per painted balloon and returns once it
	/// reaches zero.
	/// </summary>
	public int black;
	public Transform Out;
	public Transform Mid;
	public Transform In;
	public Transform ReloadTrans;
	public float rotationSpeed;
	public Color c1;

	/// <summary>
	/// Exactly 12 sprites are read, and each ring gets all 12 of them.
	/// </summary>
	public Sprite[] bubbles = new Sprite[12];
	/// <summary>
	/// Scratch pool for InitializeRandomBalloons, filled with the 12 sprites and emptied again for
	/// each ring.
	/// </summary>
	public List<Sprite> Available = new List<Sprite>();

	public Text _level;
	public Text _time;
	public Text _Score;
	public Text _HighScore;
	public Text _reload;
	public Text _NuggetNumber;

	public int gameTime;
	public int blackPointReduction;
	public int OuthitPoints;
	public int MidHitPoints;
	public int InHitPoints;
	
	public int TargetHitPoints;
	public int zombieCount;

	public int CollectedNuggets;
	public int CollectedNuggetsZombie;
	public int TargetNuggetPoints;
	public int NuggetMultiplier;
	public int OutNuggetPoints;
	public int MidNuggetPoints;
	public int InNuggetPoints;

	public int lScore;
	public int NuggetNumber;
	public Image TimeUpPop;
	public Image WinPopUp;
	public Image CompleteGamePopUp;
	public Image ReloadPopUp;
	public Image Gold;
	public Image losePop;

	public GameObject[] Targets;
	public Sprite Goldlvl0;
	public Sprite Goldlvl1;
	public Sprite Goldlvl2;
	public Sprite Goldlvl3;
	public Sprite UnlimitedAmmo;

	/// <summary>
	/// Shots left before a reload; six matches the reload icons named "0" to "5" under ReloadTrans.
	/// </summary>
	public int BulletCount = 6;
	/// <summary>
	/// Ring that gets the next black balloon in SpawnBlack: "i" means Out, "o" means Mid and "m"
	/// means In, and each paint moves it one ring on.
	/// </summary>
	public string lb;

	public GameObject SettingScreen;
	/// <summary>
	/// Set in Start when target 3 has price 0; AfterFire then spends no bullets.
	/// </summary>
	bool un_ammo;
	public Animator anim;
	public GameObject LoginScreen;
	public GameObject loginPop;

	public GameObject[] Zombies;
	/// <summary>
	/// True until the first StartZombieStage call starts the waves; the Timer loop ends once it
	/// turns false, so the zombie stage has no time limit.
	/// </summary>
	public bool ZombieLeft;
	/// <summary>
	/// Set only after the last zombie is created, so Update cannot declare a win while waves are
	/// still coming.
	/// </summary>
	public bool zombieSpawned;
	public Text d;

	/// <summary>
	/// Pauses play, parks the login prompt off-screen and puts LoginScreen at its parent's local
	/// origin.
	/// </summary>
	public void LoginPop()
	{
		m.IsGameOver = true;
		loginPop.transform.position = new Vector3 (5000f, 0f, 0f);
		LoginScreen.transform.localPosition = new Vector3 (0f,0f, 0f);
	}

	public void OnSignupClick()
	{
		Application.OpenURL ("https://www.gamesite.example/login-new");
	}

	public void onSettingClick()
	{
		m.IsGameOver = true;
		// Shown by moving it to the object named "settings"; OnSettingOut parks it off-screen and
		// resumes the clock and rings.
		SettingScreen.transform.position = GameObject.Find ("settings").transform.position; 
	}

	public void OnSettingOut() {
		m.IsGameOver = false;
		SettingScreen.transform.position = new Vector3 (5000f, 0f, 0f);
	}

	/// <summary>
	/// The first call clears the pause, hides the completion popup and the rings, and starts the
	/// zombie waves; any later call returns to the MainMenu scene.
	/// </summary>
	public void StartZombieStage() {
		if (ZombieLeft) {
			ZombieLeft = false;
			m.IsGameOver = false;
			CompleteGamePopUp.transform.position = new Vector3 (8000f, 0f, 0f);
			CompleteGamePopUp.transform.GetChild (0).GetComponent<Text> ().text = "Congratulations !!\nyou have completed the Game\nAward : 25000 points\nContinue";
			GameObject.Find ("Rings").SetActive (false);
			StartCoroutine (SpawnZombies ());
		} else {
			Application.LoadLevel ("MainMenu");
		}
	}

	IEnumerator SpawnZombies() {
		// A float counter because Mathf.Pow takes floats: waves of 2, 4, 8, 16 and 32 zombies, 62
		// in all, half a second apart with a 4 second pause after each wave.
		for (float i =1; i < 6; i++) {
			for(int j = 0; j<Mathf.Pow(2,i); j++) {
				// Counted up per spawn; Update's win check waits for this to be zero again.
				zombieCount ++;
				Vector2 position = new Vector2(10f,Random.Range(-0.6f,0.5f));
				Instantiate(Zombies[Random.Range(0, Zombies.Length)], position, Quaternion.identity);
				yield return new WaitForSeconds(0.5f);
			}
			yield return new WaitForSeconds(4f);
		}
		// A final run of 37 brings the total to 99 zombies.
		for(int j = 0; j<37; j++) {
			zombieCount ++;
			Vector2 position = new Vector2(10f,Random.Range(-0.6f,0.5f));
			Instantiate(Zombies[Random.Range(0, Zombies.Length)], position, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
		}
		zombieSpawned = true;
	}

	void Start () {
		ZombieLeft = true;
		m = GameObject.Find ("m").GetComponent<Manager> ();

		InitializeRandomBalloons ();

		if (m.lCurrentLevel != 0) {
			// One more than the stored count for this level: with a stored 3, black starts at 4
			// and SpawnBlack paints 4 balloons.
			black = m.BlackBalloonCounts [m.lCurrentLevel] + 1;
			lb = "i";
			SpawnBlack (black);
		} 
		else {
			// On level 0, exactly one random Out balloon not already black is painted, and lb is
			// left at "o", as SpawnBlack leaves it after an Out balloon.
			List<GameObject> list = new List<GameObject> ();
			for (int i = 0; i < 12; i++) {
				if (Out.GetChild(i).gameObject.name != "black") {
					list.Add (Out.GetChild(i).gameObject);
				}
			}
			int randomItem = Random.Range (0, list.Count);
			lb = "o";
			list [randomItem].GetComponent<SpriteRenderer> ().color = c1;
			list [randomItem].gameObject.name = "black";
			list.RemoveAt (randomItem);
			black = black - 1;
		}
		_level.text = "Level\n" + (m.lCurrentLevel + 1).ToString ();
		_time.text = "Time\n" + gameTime.ToString ();
		_Score.text = "Score\n" + lScore.ToString ();
		_HighScore.text = "Best\n" + m.lHighScore[m.lCurrentLevel].ToString ();
		m.IsGameOver = false;
		StartCoroutine (Timer ());

		// Only targets whose price is 0, which TargetSelection shows as SELECTED, stay active;
		// owned ones at -10 and unbought ones are hidden.
		for (int i=0;i<3 ; i++) {
			if (m.lTargetPrice [i] != 0) {
				Targets [i].gameObject.SetActive (false);
			}
		}

		// Named "character" so Timer, OnTriggerEnter2D and AfterWin can find it; child 0 holds the
		// Animator and child 1 a sprite hidden when the stage ends.
		GameObject character = Instantiate (m.Characters [m.lCurrentCharacter], new Vector3 (-6.5f, 0.8f, 0f), Quaternion.identity) as GameObject;
		character.name = "character";
		anim = character.transform.GetChild (0).GetComponent<Animator> ();

		// Index 3 acts as unlimited ammo: at price 0 it sets un_ammo, otherwise the "unT" marker
		// under ReloadTrans is hidden.
		if (m.lTargetPrice [3] == 0) {
			un_ammo = true;
		} 
		else{
			ReloadTrans.FindChild("unT").gameObject.SetActive(false);
		}
	}


	public void onRetryClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("Gameplay");

	}

	public void onNextClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		// Levels run 0 to 9; below 9 the next level loads, while at 9 the win and login popups are
		// parked away and the game-complete popup is shown.
		if (m.lCurrentLevel < 9) {
			m.lCurrentLevel++;
			Application.LoadLevel ("Gameplay");
		} else {
			WinPopUp.transform.position = new Vector3 (1000f, 0f, 0f);
			loginPop.transform.position = new Vector3 (1000f, 0f, 0f);
			CompleteGamePopUp.transform.position = GameObject.Find ("Canvas").transform.position;
		}
	}

	public void onBackClick() {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		Application.LoadLevel ("CharacterSelection");
	}

	/// <summary>
	/// Counts down one second per pass, but only while not paused, so popups and the settings
	/// screen freeze the clock.
	/// </summary>
	IEnumerator Timer() {
		while (gameTime > 0 && ZombieLeft) {
			if (!m.IsGameOver)
				gameTime--;
			yield return new WaitForSeconds (1.0f);
			_time.text = "Time\n" + gameTime.ToString ();
			// Checked after the decrement, so the warning comes when the display reads 10.
			if (gameTime == 10)
				m.PlaySound(m.last10); 
		}
		// Reached with ZombieLeft still true only when time ran out, which ends the stage as a
		// loss.
		if (ZombieLeft) {
			m.IsGameOver = true;
			anim.SetBool ("fail", true);
			anim.SetBool ("end", true);
			GameObject.Find ("character").transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			m.PlaySound (m.TimeOut);
			TimeUpPop.transform.position = GameObject.Find ("Canvas").transform.position;
		}
		  
	}


	/// <summary>
	/// Gathers balloons not yet named "black" in each ring, then paints in Out, Mid, In order from
	/// lb, so one pass of the j loop can paint up to one balloon per ring. The black check usually
	/// ends it: from black 4 and lb "i", pass one paints Out, Mid and In, pass two paints one Out
	/// and returns at Mid with black 0.
	/// </summary>
	public void SpawnBlack(int count) {
		List<GameObject> list1 = new List<GameObject> ();
		List<GameObject> list2 = new List<GameObject> ();
		List<GameObject> list3 = new List<GameObject> ();
		for (int i = 0; i < 12; i++) {
			// Child counts are checked because a ring may have fewer than 12 children.
			if (i < Out.transform.childCount)
				if (Out.GetChild (i).gameObject.name != "black")
					list1.Add (Out.GetChild (i).gameObject);
			if (i < Mid.transform.childCount)
				if (Mid.GetChild (i).gameObject.name != "black")
					list2.Add (Mid.GetChild (i).gameObject);
			if (i < In.transform.childCount)
				if (In.GetChild (i).gameObject.name != "black")
					list3.Add (In.GetChild (i).gameObject);
		}

			for (int j = 0; j < count; j++) {
				int randomItem = Random.Range (0, list1.Count);
				if (randomItem < list1.Count && lb == "i") {
					if (black == 0) {
						return;
					}
					lb = "o";
					list1 [randomItem].GetComponent<SpriteRenderer> ().color = c1;
					// The name is the marker: the lists above skip balloons already called
					// "black".
					list1 [randomItem].gameObject.name = "black";
					list1.RemoveAt (randomItem);
					black=black-1;
				} 
				// randomItem still holds the Out pick here; the Mid balloon is drawn anew below.
				if (randomItem < list2.Count && lb=="o") {
					if (black == 0) {
						return;
					}
					lb = "m";
						randomItem = Random.Range (0, list2.Count);
						list2 [randomItem].GetComponent<SpriteRenderer> ().color = c1;
						list2 [randomItem].gameObject.name = "black";
						list2.RemoveAt (randomItem);
					black=black-1;
				}
				if (randomItem < list3.Count && lb== "m") {
					if (black == 0) {
						return;
					}
					lb = "i";
						randomItem = Random.Range (0, list3.Count);
						list3 [randomItem].GetComponent<SpriteRenderer> ().color = c1;
						list3 [randomItem].gameObject.name = "black";
						list3.RemoveAt (randomItem);
					black=black-1;
					}
			}
	}

	/// <summary>
	/// For each ring, refills Available with the 12 sprites and deals them without replacement, so
	/// every ring shows all 12 once each in random order. availableCount tracks Available.Count, so
	/// the twelfth child can only draw index 0, and 12 added and 12 removed leave Available empty
	/// for the next ring.
	/// </summary>
	void InitializeRandomBalloons() {
		int availableCount = 12;
		for (int i=0;i < 12; i++) {
			Available.Add(bubbles[i]);
		}
		for (int i =0; i < 12; i++) {
			int temp = Random.Range(0, availableCount);
			Out.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = Available[temp];
			availableCount = availableCount - 1;
			Available.RemoveAt(temp);
		}
		availableCount = 12;
		for (int i=0;i < 12; i++) {
			Available.Add(bubbles[i]);
		}
		for (int i =0; i < 12; i++) {
			int temp = Random.Range(0, availableCount);
			Mid.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = Available[temp];
			availableCount = availableCount - 1;
			Available.RemoveAt(temp);
		}
		availableCount = 12;
		for (int i=0;i < 12; i++) {
			Available.Add(bubbles[i]);
		}
		for (int i =0; i < 12; i++) {
			int temp = Random.Range(0, availableCount);
			In.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = Available[temp];
			availableCount = availableCount - 1;
			Available.RemoveAt(temp);
		}
	}

	/// <summary>
	/// key names one of the six reload icons. With limited ammo the icon is hidden and a bullet
	/// spent, and at zero the reload text and popup appear. With un_ammo, BulletCount is not
	/// lowered here.
	/// </summary>
	public void AfterFire(int key) {
		if (ReloadTrans.FindChild (key.ToString ()) != null) {
			if(!un_ammo) {
			ReloadTrans.FindChild (key.ToString ()).GetComponent<UnityEngine.UI.Image> ().enabled = false;
			BulletCount = BulletCount - 1;
			}
		}
		if (BulletCount == 0) {
			_reload.enabled = true;//text
			ShowReloadPopUp ();
		}
	}

	/// <summary>
	/// Does nothing while bullets remain; otherwise it restores icons "0" to "5", hides the prompt
	/// and refills to 6.
	/// </summary>
	public void Reload() {
		if (BulletCount < 1) {
			m = GameObject.Find ("m").GetComponent<Manager> ();
			m.PlaySound (m.reload);
			HideReloadPopUp ();
			for (int i = 0; i < 6; i++) {
				ReloadTrans.FindChild (i.ToString ()).GetComponent<UnityEngine.UI.Image> ().enabled = true;
			}
			_reload.enabled = false;
			BulletCount = 6;
		}
	}

	public void ShowReloadPopUp() {
		// Shown two units below the Canvas position; HideReloadPopUp parks it far above the view.
		ReloadPopUp.transform.position = GameObject.Find ("Canvas").transform.position - new Vector3(0f,2f,0f);
	}

	public void HideReloadPopUp() {
		ReloadPopUp.transform.position = new Vector3 (0f, 1000f, 0f);
	}

	void Update () {
		if (!m.IsGameOver) {
			Out.Rotate (0, 0f, rotationSpeed);
			// Mid spins the opposite way; Rotate runs once per frame, so rotationSpeed is in
			// degrees per frame.
			Mid.Rotate (0, 0f, -rotationSpeed);
			In.Rotate (0, 0f, rotationSpeed);
			_Score.text = "Score\n" + lScore.ToString ();
			_NuggetNumber.text = NuggetNumber.ToString ();
		}
		// AfterWin sets IsGameOver first, so this fires only once.
		if (zombieSpawned && zombieCount == 0 && !m.IsGameOver) {
			AfterWin ();
		}
	}

	/// <summary>
	/// A collider tagged "zombie" reaching this object ends the stage as a loss.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "zombie") {
			m.IsGameOver =true;
			GameObject.Find ("character").transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			anim.SetBool ("zombie", true);
			losePop.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
	}

	void AfterWin() {
		m.IsGameOver = true;
		// The win animation and the CollectedNuggetsZombie grant happen only on the last level
		// after StartZombieStage has run.
		if (m.lCurrentLevel == 9) {
			if (!ZombieLeft) {
				anim.SetBool ("win", true);
				anim.SetBool ("end", true);
				StoreInventory.GiveItem ("Nuggets", CollectedNuggetsZombie);
				GameObject.Find ("character").transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m.PlaySound (m.Win);
			}
		}
		CompleteGamePopUp.transform.GetChild(0).GetComponent<Text>().text = "You Scored " + lScore.ToString() + "\nYou Have completed the Game\n Click to Continue";
		// Every win grants 1000 nuggets to both the store inventory and the on-screen counter.
		StoreInventory.GiveItem ("Nuggets", 1000);
		NuggetNumber += 1000;
		Debug.Log ("Current level " + (m.lCurrentLevel + 1));
		// The best score is raised before Save, so the new value is stored.
		if (m.lHighScore [m.lCurrentLevel] < lScore) {
			m.lHighScore [m.lCurrentLevel] = lScore;
		}
		m.Save ();
		submitScore ();
		CompleteGamePopUp.transform.position = GameObject.Find ("Canvas").transform.position;

	}

	/// <summary>
	/// Posts customerUUID, score and the 1-based level when PlayerPrefs logged_in is 1; otherwise
	/// it shows the login prompt.
	/// </summary>
	public void submitScore() {
		if (PlayerPrefs.GetInt ("logged_in") == 1) {
			string url = ApiLoad.getApiURL () + "/api/v1/savescore";
			WWWForm form_data = new WWWForm ();
			form_data.AddField ("customerUUID", PlayerPrefs.GetString ("customerUUID"));
			form_data.AddField ("score", lScore);
			Debug.Log ("reporting score" + lScore.ToString ());
			form_data.AddField ("level", m.lCurrentLevel+1);
			WWW www = new WWW (url, form_data);
			StartCoroutine (WaitForRequest (www));
		} else {
			loginPop.transform.position = GameObject.Find ("Canvas").transform.position;
		}
	}

	/// <summary>
	/// Only logs the reply; an error or a reply without success "true" changes nothing.
	/// </summary>
	IEnumerator WaitForRequest(WWW www) {
		yield return www;
		// check for errors
		if (www.error == null)
		{
			Debug.Log("WaitForRequest OK: " + www.text);
			var reader = SimpleJSON.JSON.Parse(www.text);
			if (reader["success"].Value == "true") {
				Debug.Log ("reporting score" + lScore.ToString ());
				Debug.Log ("reporting level" + (m.lCurrentLevel+1));
			}
		}
	}
}
