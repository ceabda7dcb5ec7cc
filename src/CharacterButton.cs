/*
 * Weapon slot button whose GameObject name is its index into Manager.lPrice. A priced weapon opens
 * a purchase confirmation, while a free one is equipped, saved and the texts refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class CharacterButton : MonoBehaviour {
	Manager m;
	public CharacterSelection cs;
	void Start()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
	}
	public void onCharacterButtonClick()
	{

		m.ClickPlay ();
		cs.x = int.Parse (transform.name);

		// A price of 0 equips directly. For example, index 2 with price 500 puts 500 into the
		// popup text and moves the popup onto the canvas.
		if (m.lPrice [cs.x] != 0) {
			cs.CurrentGUn.sprite = gameObject.transform.FindChild (transform.name).GetComponent<Image>().sprite;
			cs.Pricetext.text = "Are you sure you want to buy this Gun for " + m.lPrice [cs.x].ToString () + " ?";
			cs.ConfermationPop.transform.position = GameObject.Find ("Canvas").transform.position;
		} else {
			m.lCurrentCharacter = cs.x;
			m.Save ();
			GameObject.Find ("WeaponSelection").GetComponent<CharacterSelection> ().UpdateTexts ();
		}
	}
	public void OnWatchClick()
	{

		// The same name index picks the video address from cs.urrl.
		cs.x = int.Parse (transform.name);
		cs.WatchVideo (cs.urrl [cs.x]);
	}
}
