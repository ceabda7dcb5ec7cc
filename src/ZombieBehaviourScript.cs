/*
 * Moves a zombie right at speed until the game ends. A bullet hit disables its collider, lowers
 * the stage's zombie count, awards score and nuggets through StageManager and spawns two text
 * popups on the Canvas. The zombie is destroyed a second later, after its blast animation.
 * DoNuggets then picks the gold sprite from the shared nugget total.
 */
using System.Collections;
using UnityEngine;

public class ZombieBehaviourScript : MonoBehaviour
{
    public float speed;
    private Animator ani;
    private StageManager sm;
    private Manager m;

    public GameObject Scored;
    public GameObject Nuggeted;

    // Use this for initialization
    void Start()
    {
        ani = this.gameObject.GetComponent<Animator>();
        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
        // Each zombie's Start sets this shared StageManager counter back to 0.
        sm.CollectedNuggetsZombie = 0;
        m = GameObject.Find("m").GetComponent<Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!m.IsGameOver)
        {
            this.transform.Translate(Vector2.right * Time.deltaTime * speed);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            // Disabling the collider first keeps a second bullet from counting the same zombie
            // again during the one-second blast.
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            sm.zombieCount--;
            Destroy(other.gameObject);
            ani.SetBool("blast", true);
            ShowStuff(100, 100);
            StartCoroutine(RemoveAfterBlast());
        }
    }
    IEnumerator RemoveAfterBlast()
    {
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The popup shows points and nuggets, but the score always adds a fixed 100 and nuggets add
    /// sm.OutNuggetPoints, whatever the arguments.
    /// </summary>
    private void ShowStuff(int points, int nuggets)
    {
        sm.lScore += 100;
        sm.NuggetNumber += sm.OutNuggetPoints;

        sm.CollectedNuggetsZombie += 100;
        GameObject nScored = Instantiate(Scored, this.transform.position, Quaternion.identity) as GameObject;
        GameObject nNuggeted = Instantiate(Nuggeted, this.transform.position, Quaternion.identity) as GameObject;

        nScored.transform.SetParent(GameObject.Find("Canvas").transform);
        nNuggeted.transform.SetParent(GameObject.Find("Canvas").transform);

        nScored.transform.localScale = nNuggeted.transform.localScale = new Vector3(1, 1, 1);

        nScored.GetComponent<UnityEngine.UI.Text>().text = "+" + points.ToString();
        nNuggeted.GetComponent<UnityEngine.UI.Text>().text = "+" + nuggets.ToString();
        DoNuggets();
    }
    /// <summary>
    /// Picks the gold sprite in steps of 50 nuggets: 120 is below 150 and gives Goldlvl2, while at
    /// 200 or more no branch matches and the sprite stays as it was.
    /// </summary>
    void DoNuggets()
    {
        if (sm.NuggetNumber < 50)
        {
            sm.Gold.sprite = sm.Goldlvl0;
        }
        else if (sm.NuggetNumber < 100)
        {
            sm.Gold.sprite = sm.Goldlvl1;
        }
        else if (sm.NuggetNumber < 150)
        {
            sm.Gold.sprite = sm.Goldlvl2;
        }
        else if (sm.NuggetNumber < 200)
        {
            sm.Gold.sprite = sm.Goldlvl3;
        }
    }
}
