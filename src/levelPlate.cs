using UnityEngine;
using UnityEngine.UI;

public class levelPlate : MonoBehaviour {


    private Text t;
    Manager m;
    public string s;
	// Use this for initialization
	void Start () {
        m = GameObject.Find("m").GetComponent<Manager>();
        t = this.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame from the manager's completed stage count.
        t.text = s+m.lStageCompleted.ToString();
	}
}
