/*
 * Escape quits the app. Awake creates the Manager object from the assigned object when none named
 * "m" exists, and names it "m" so that GameObject.Find("m") in the other scripts finds it.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public GameObject m;
    void Update()
    {
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }

    void Awake() {
        if (GameObject.Find("m") == null)
        {
            GameObject o = Instantiate(m, this.transform.position, Quaternion.identity) as GameObject;
            o.name = "m";
        }
        
    }
}
