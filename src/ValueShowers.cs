/*
 * Makes a floating text popup: Update drifts it upward each frame while FadeAway lowers its alpha
 * by 0.05 every tenth of a second, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class ValueShowers : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(FadeAway());
    }

    IEnumerator FadeAway()
    {
        Color c = gameObject.GetComponent<UnityEngine.UI.Text>().color;
        while (c.a > 0.1f)
        {
            c.a -= 0.05f;
            gameObject.GetComponent<UnityEngine.UI.Text>().color = c;
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(Vector2.up * Time.deltaTime * 1.5f);
    }
}
