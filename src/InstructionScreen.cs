/*
 * Pages through nine fixed tips; message_id is the shown page and its dot gets the fill sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionScreen : MonoBehaviour {

	public Sprite fill;
	public Sprite empty;
	public int message_id;
	public Image[] dots = new Image[9];
	public Text mes;
	string[] Messages = new string[9];


	/// <summary>
	/// dots needs at least as many entries as Messages, which is nine.
	/// </summary>
	void ShowMessage(){
		for (int i = 0; i < Messages.Length; i++) {
			if (i == message_id) {
				dots [i].sprite = fill;
				mes.text = Messages [i];
			} else {
				dots [i].sprite = empty;
			}
		}
	}

	void Start(){
		Messages [0] = "Tap to shoot the colored balloons.";
		Messages [1] = "Don’t shoot a black balloon as it will add shields to protect the remaining balloons.";
		Messages [2] = "Get extra points for shooting additional targets.";
		Messages [3] = "For each point earned one gold nugget is earned that can be used to buy weapons and targets.";
		Messages [4] = "The extra Weapons will help you earn more points.";
		Messages [5] = "Get as many points as possible one each level.";
		Messages [6] = "You need to hit the center target to unlock the next level.";
		Messages [7] = "You can replay any level to gain more points.";
		Messages [8] = "Check Gun.Rodeo’s Daily Giveaways on how to win prizes for getting top scores.";
		ShowMessage ();
	}

	/// <summary>
	/// Stops at the last page (index 8); BackClick stops at 0.
	/// </summary>
	public void NextClick(){
		if (message_id < Messages.Length - 1) {
			message_id++;
			ShowMessage ();
		}
	} 

	public void BackClick(){
	if (message_id > 0) {
			message_id--;
		ShowMessage ();
		}
	}

	public void BackButtonClick(){
		Application.LoadLevel ("MainMenu");
	}


}
