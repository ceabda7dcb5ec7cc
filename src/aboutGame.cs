/*
 * Holds LoadLink, a handler that opens a fixed web address; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class aboutGame : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
    }
    public void LoadLink()
    {
        Application.OpenURL("https://www.gamesite.example");
    }
}
