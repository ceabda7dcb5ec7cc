/*
 * Handles one shop target button, whose GameObject name must parse as the target index it writes
 * into TargetSelection's x.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetButton : MonoBehaviour {

	Manager m;
	TargetSelection ts;
	// Use this for initialization
	void Start ()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		ts = GameObject.Find ("TargetSelection").GetComponent<TargetSelection> ();
	}

	public void OnWatchClick() {
		ts.x = (int.Parse (this.transform.name));
		ts.WatchVideo (ts.urrl [ts.x]);
	}
	
	public void onTargetButtonClick()
	{
		m = GameObject.Find ("m").GetComponent<Manager> ();
		m.ClickPlay ();
		ts.x = (int.Parse (this.transform.name));
		// Any price other than 0 or -10 opens the confirmation with this button's same-named child
		// image. Otherwise 0 turns to -10 and -10 to 0 for this target only, so several targets
		// can be selected at once.
		if (m.lTargetPrice [ts.x] != 0&& m.lTargetPrice[ts.x]!=-10) {
			ts.CurrentGUn.sprite = this.gameObject.transform.FindChild (this.transform.name).GetComponent<Image> ().sprite;
			ts.Pricetext.text = "Are you sure you want to buy this Target for " + m.lTargetPrice[ts.x].ToString() + " ?";
			ts.ConfermationPop.transform.position = GameObject.Find ("Canvas").transform.position;
		} 
		else if (m.lTargetPrice [ts.x] == 0) {
			m.lTargetPrice [ts.x] = -10;
			m.lcurrentTarget = ts.x;
			m.Save ();
			GameObject.Find ("TargetSelection").GetComponent<TargetSelection> ().UpdateTexts ();
		} 
		else if (m.lTargetPrice [ts.x] == -10) {
			m.lTargetPrice [ts.x] = 0;
			m.lcurrentTarget = ts.x;
			m.Save ();
			GameObject.Find ("TargetSelection").GetComponent<TargetSelection> ().UpdateTexts ();
		} 
	}
}
