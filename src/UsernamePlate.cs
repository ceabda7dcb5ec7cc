using UnityEngine;
using UnityEngine.UI;

public class UsernamePlate : MonoBehaviour
{

    
    private Text t;
    Manager m;
    public string s;
    // Use this for initialization
    void Start()
    {

        m = GameObject.Find("m").GetComponent<Manager>();
        t = this.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Read from PlayerPrefs every frame, so it updates as soon as login or logout changes the
        // stored name.
        t.text = s + PlayerPrefs.GetString("username");
    }
}
