/*
 * Each level button is named by its level number. On Start, it is disabled when lStageCompleted is
 * below that number. A click selects the level only if it is unlocked. Start and the click both
 * restyle the children under Canvas/BG whose names parse as numbers, using the child at the index
 * equal to that number. The child matching lCurrentLevel is scaled 1.2 and tinted c_sel, and the
 * rest get scale 1 and c_nor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	private Manager m;
	public Color c_sel;
	public Color c_nor;
    // Use this for initialization
    void Start()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        m.ClickPlay();
		// int.Parse throws if the button's name is not a number.
		int level = int.Parse (transform.name);
		if (m.lStageCompleted < level) {
			GetComponent<Button>().interactable=false;
		}
		Transform others = GameObject.Find ("Canvas").transform.FindChild ("BG").transform;
		for (int i = 0; i < others.childCount; i++) { 
			int otherLevel=0;
			if (int.TryParse (others.GetChild (i).name, out otherLevel)) {
				if (m.lCurrentLevel == otherLevel) {

					others.GetChild (otherLevel).transform.localScale = new Vector3 (1.2f, 1.2f, 1);
					others.GetChild (otherLevel).transform.GetComponent<Image> ().color = c_sel;
				} else {
					others.GetChild (otherLevel).transform.localScale = new Vector3 (1, 1, 1);
					others.GetChild (otherLevel).transform.GetComponent<Image> ().color = c_nor;

				}

			}

		}
    }

	public void LevelButtonClick(){
		m = GameObject.Find("m").GetComponent<Manager>();
		m.ClickPlay();
		int level = int.Parse (transform.name);
		// Example: with lStageCompleted 3, clicking "2" selects level 2, while clicking "5" leaves
		// lCurrentLevel unchanged.
		if (m.lStageCompleted >= level) {
			m.lCurrentLevel=level;
		}
		Transform others = GameObject.Find ("Canvas").transform.FindChild ("BG").transform;
		for (int i = 0; i < others.childCount; i++) {
			int otherLevel=0;
			if (int.TryParse (others.GetChild (i).name, out otherLevel)) {
					if (m.lCurrentLevel == otherLevel) {
						
						others.GetChild (otherLevel).transform.localScale = new Vector3 (1.2f, 1.2f, 1);
						others.GetChild (otherLevel).transform.GetComponent<Image> ().color = c_sel;
					} else {
						others.GetChild (otherLevel).transform.localScale = new Vector3 (1, 1, 1);
						others.GetChild (otherLevel).transform.GetComponent<Image> ().color = c_nor;
						
					}
					
				}
				
			}
	}
}
