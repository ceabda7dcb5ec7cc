/*
 * Runs the weapon selection screen: each slot's background and label are refreshed from the shared
 * Manager's price table and current pick. Popups are shown by moving them to the Canvas position
 * and hidden by moving them far off-screen to x 8000. A weapon is unlocked either by paying its
 * price in store currency (OnGunPurchase) or by redeeming a code through the API (SubmitMessage,
 * then WaitForRequest). Both paths set its price to 0, make it current, save, refresh the labels
 * and play that weapon's video. Start must run first so that m is set before UpdateTexts or any
 * button handler uses it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class CharacterSelection : MonoBehaviour
{
    public UnityEngine.UI.Text[] CharacterPriceText;
    public Image[] CharacterBackimages;
    private Manager m;
    public GameObject BuyCoinPop, ConfermationPop, UseCodePop;
    public Image CurrentGUn;
    public Text Pricetext;
    /// <summary>
    /// Video address for each weapon index, kept in step with CharacterStringIdentifier; slot 0 is
    /// empty in both.
    /// </summary>
    public string[] urrl = {string.Empty, "http://media.example/app-videos/weapon01.mp4", "http://media.example/app-videos/weapon02.mp4", "http://media.example/app-videos/weapon04.mp4", "http://media.example/app-videos/weapon05.mp4", "http://media.example/app-videos/weapon03.mp4" };
    /// <summary>
    /// Sent as for_what when a code is redeemed for weapon x.
    /// </summary>
    string[] CharacterStringIdentifier = { string.Empty, "PWS", "Silencer", "Tommy%20Gun", "Bazooka", "TNW" };
    /// <summary>
    /// Weapon index used for purchase, redemption, price lookup and video lookup; nothing in this
    /// class assigns it.
    /// </summary>
    public int x;


    /// <summary>
    /// Status line that shows the outcome of a code redemption.
    /// </summary>
    public Text t;

    // Use this for initialization
    void Start()
    {
        // Manager is found by the GameObject name "m"; UpdateTexts and every handler depend on it.
        m = GameObject.Find("m").GetComponent<Manager>();
        UpdateTexts();
    }

    /// <summary>
    /// Plays the given address full screen only when some network is reachable; otherwise it does
    /// nothing.
    /// </summary>
    public void WatchVideo(string url)
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Handheld.PlayFullScreenMovie(url, Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
        }
    }

    public InputField codef;

    /// <summary>
    /// Background tint for a weapon that is owned but not selected; s is the tint for the selected
    /// one.
    /// </summary>
    public Color n;
    public Color s;

    public void SubmitMessage()
    {
        // The code and the target weapon go in the query string, and the code is also sent as a
        // POST form field.
        string url = ApiLoad.getApiURL() + "/api/v1/code_redem?code=" + codef.text + "&for_what=" + CharacterStringIdentifier[x];
        WWWForm form = new WWWForm();
        form.AddField("code", codef.text);

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
    }


    /// <summary>
    /// An HTTP error is only logged. A JSON "success" of exactly "true" unlocks weapon x. Any other
    /// reply shows the red message, waits one second and then hides the code popup.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        // www.isDone is now true.
        // check for errors
        if (www.error == null)
        {
            Debug.Log("WaitForRequest OK: " + www.text);

            var reader = JSON.Parse(www.text);


            if (reader["success"].Value == "true")
            {

                t.color = Color.green;
                t.text = reader["message"];
                m = GameObject.Find("m").GetComponent<Manager>();



                m.ClickPlay();
                m.lPrice[x] = 0;
                m.lCurrentCharacter = x;
                m.Save();
                // Refreshes through the object named WeaponSelection rather than through this
                // instance, so that object's labels are the ones updated.
                GameObject.Find("WeaponSelection").GetComponent<CharacterSelection>().UpdateTexts();
                UseCodePop.transform.position = new Vector3(8000, 0, 0);
                ConfermationPop.transform.position = new Vector3(8000, 0, 0);
                Handheld.PlayFullScreenMovie(urrl[x], Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
                // Clears the status text and the code field so the next redemption starts empty.
                t.text = string.Empty;
                codef.text = string.Empty;
            }
            else
            {
                t.color = Color.red;
                t.text = "Sorry We cannot connect you at this moment, Please try again later";
                yield return new WaitForSeconds(1);

                UseCodePop.transform.position = new Vector3(8000, 0, 0);
            }

        }
        else
        {
            string error = "WaitForRequest ERROR: " + www.error;
            Debug.LogError(error);
        }
    }




    /// <summary>
    /// Walks the slots by the length of CharacterPriceText, so lPrice and CharacterBackimages need
    /// at least as many entries. For example, lPrice {0,0,500} with lCurrentCharacter 1 gives
    /// "Available", "Selected" and "BUY FOR 500". Unowned slots only get new text; their colour and
    /// scale stay as they were.
    /// </summary>
    public void UpdateTexts()
    {
        for (int i = 0; i < CharacterPriceText.Length; i++)
        {
            if (m.lPrice[i] == 0 && m.lCurrentCharacter != i)
            {
                CharacterBackimages[i].color = n;
                CharacterBackimages[i].transform.localScale = new Vector3(1.1f, 1, 1);
                CharacterPriceText[i].text = "Available";
            }
            else if (m.lPrice[i] == 0 && m.lCurrentCharacter == i)
            {
                CharacterBackimages[i].color = s;
                CharacterBackimages[i].transform.localScale = new Vector3(1.15f, 1.1f, 1);
                CharacterPriceText[i].text = "Selected";
            }
            else
            {


                CharacterPriceText[i].text = "BUY FOR " + m.lPrice[i];
            }


        }

    }

    public void onPlayClick()
    {
        m.ClickPlay();
        Application.LoadLevel("Loading");
    }

    public void onBackClick()
    {
        m.ClickPlay();
        Application.LoadLevel("CharacterSelection");
    }

    public void OnGunPurchase()
    {
        m.ClickPlay();
        // Example: with 700 coins and a price of 500, the store is given -500 "Nuggets" and lCoins
        // is re-read from the store balance. With 400 coins, the buy-coin popup opens instead.
        if (m.lCoins >= m.lPrice[x])
        {


            Soomla.Store.StoreInventory.GiveItem("Nuggets", -m.lPrice[x]);
            // The balance is read back from the store, so the local count matches it instead of
            // being subtracted here.
            m.lCoins = Soomla.Store.StoreInventory.GetItemBalance("Nuggets");


            m.lPrice[x] = 0;
            m.lCurrentCharacter = x;
            m.Save();
            GameObject.Find("WeaponSelection").GetComponent<CharacterSelection>().UpdateTexts();
            ConfermationPop.transform.position = new Vector3(8000, 0, 0);
            BuyCoinPop.transform.position = new Vector3(8000, 0, 0);
            // Unlike code redemption, the purchase path plays the video only when a network is
            // reachable.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Handheld.PlayFullScreenMovie(urrl[x], Color.clear, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFill);
            }
        }
        else { ConfermationPop.transform.position = new Vector3(8000, 0, 0); BuyCoinPop.transform.position = GameObject.Find("Canvas").transform.position; }
    }


    public void UseCodePopDisplay()
    {
        m.ClickPlay();
        ConfermationPop.transform.position = new Vector3(8000, 0, 0);
        BuyCoinPop.transform.position = new Vector3(8000, 0, 0);
        // Shows the code popup and hides the other two, so only one popup is on screen.
        UseCodePop.transform.position = GameObject.Find("Canvas").transform.position;
    }

    public void Cancel()
    {
        m.ClickPlay();
        UseCodePop.transform.position = new Vector3(8000, 0, 0);

    }

    public void NotNow()
    {
        m.ClickPlay();
        ConfermationPop.transform.position = new Vector3(8000, 0, 0);
    }


    public void KeepPlaying()
    {
        m.ClickPlay();
        BuyCoinPop.transform.position = new Vector3(8000, 0, 0);
    }


}
