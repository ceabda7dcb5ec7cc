/*
 * Connects store buttons to the Soomla store. The buy button buys the item whose id is this
 * GameObject's name. When the currency balance changes, lCoins is reloaded from the "Nuggets"
 * balance and saved. Start subscribes to the store events, and m must be set before a balance
 * change arrives.
 */
namespace Soomla.Store.Example
{
    using UnityEngine;
    using UnityEngine.UI;

	public class  IAPScript : MonoBehaviour {
        private Manager m;
        public int BinPrice, CoinPrice;
		void Start () {

            m = GameObject.Find("m").GetComponent<Manager>();
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaInitialized;
			StoreEvents.OnCurrencyBalanceChanged += onMarketPurchase;
		}
        public void onSoomlaInitialized() {
            Debug.Log("Initialosed");
        }
        public void onMarketPurchase(VirtualCurrency currency, int balance, int added ) {
            Debug.Log("market purchase is successful with id " + added);
            // Reads the balance from the store instead of using the balance argument.
            m.lCoins = StoreInventory.GetItemBalance("Nuggets");
            m.Save();
        
        }


        public void OnCLickingBuy()
        {
            // look up what was clicked

            StoreInventory.BuyItem(transform.name);
           
           
         


        }

        public void back() {
            Application.LoadLevel("MainMenu");
        
        }

    }


}
