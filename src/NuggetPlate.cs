/*
 * Shows the store's Nuggets balance as text and refreshes it every frame; on start it also copies
 * that balance into the Manager's coin count and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
public class NuggetPlate : MonoBehaviour {
	Manager m;
	Text t;
	public string s="Nuggets : ";
	void Start ()
	{
		m=GameObject.Find("m").GetComponent<Manager>();
		t = gameObject.GetComponent<Text>();
		m.lCoins = Soomla.Store.StoreInventory.GetItemBalance("Nuggets");
		m.Save ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		t.text = s + Soomla.Store.StoreInventory.GetItemBalance ("Nuggets").ToString ();
	
	}
}
