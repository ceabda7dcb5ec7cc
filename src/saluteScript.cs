/*
 * Reacts to bullets entering its trigger. Each accepted hit plays a sound, gives Score nuggets to
 * the Soomla inventory and adds Score to the stage score and nugget total. It also shows two text
 * popups and toggles between the blast and renew animations. After a hit, further bullets are
 * ignored for five seconds.
 */
using System.Collections;
using UnityEngine;

public class saluteScript : MonoBehaviour
{
    public int RenewTime;
    private Animator anim;
    public GameObject Scored;
    public GameObject Nuggeted;
    public int Score;

    private StageManager sm;
    public AudioClip hitted;
    private Manager m;
    private int hits;
    private bool Isworking;
    // Use this for initialization
    void Start()
    {
        Isworking = true;
        m = GameObject.Find("m").GetComponent<Manager>();
        anim = this.gameObject.GetComponent<Animator>();
        anim.SetBool("blast", false);
        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" && Isworking)
        {
            // Cleared before the coroutine runs and set again by setIsWorking after 5 seconds, so
            // bullets arriving in that window give nothing.
            Isworking = false;
            StartCoroutine(setIsWorking());
            hits++;
            m.PlaySound(hitted);
            Soomla.Store.StoreInventory.GiveItem("Nuggets", Score);
            sm.lScore += Score;
            sm.NuggetNumber += Score;
            ShowStuff(Score, Score);
            // Odd hit counts play the blast and even ones renew: the first hit blasts, the second
            // restores and the third blasts again.
            if (hits % 2 != 0)
            {
                anim.SetBool("renew", false);
                anim.SetBool("blast", true);
            }
            else
            {
                anim.SetBool("renew", true);
                anim.SetBool("blast", false);
            }
        }
    }

    IEnumerator setIsWorking()
    {
        yield return new WaitForSeconds(5);
        Isworking = true;
    }

    /// <summary>
    /// This version only displays the popups; the totals were already added by the caller.
    /// </summary>
    private void ShowStuff(int points, int nuggets)
    {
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
    /// Uses the same 50-nugget steps as the zombie's: 60 nuggets gives Goldlvl1, and 200 or more
    /// leaves the sprite unchanged.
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
