// Stand-in for the Soomla store plug-in: currencies, packs, balances and events; market purchases go to a billing stand-in.
using System;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualGood[] GetGoods();
        VirtualCategory[] GetCategories();
    }

    public class VirtualCurrency
    {
        public readonly string Name, Description, ItemId;
        public VirtualCurrency(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class VirtualCurrencyPack
    {
        public readonly string Name, Description, ItemId, CurrencyItemId;
        public readonly int CurrencyAmount;
        public readonly PurchaseWithMarket PurchaseType;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
        {
            Name = name; Description = description; ItemId = itemId; CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; PurchaseType = purchaseType;
        }
    }

    /// <summary>
    /// Empty in this stub, unlike Soomla, whose goods carry a name, description and item id.
    /// </summary>
    public class VirtualGood { }

    public class VirtualCategory { }

    public class PurchaseWithMarket
    {
        public readonly string ProductId;
        public readonly double Price;
        public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }
    }

    // Balances are kept on the device, in PlayerPrefs; giving a pack gives its amount of its currency.
    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt("soomla.balance." + itemId);

        public static void GiveItem(string itemId, int amount)
        {
            var pack = SoomlaStore.assets?.GetCurrencyPacks().FirstOrDefault(p => p.ItemId == itemId);
            if (pack != null) { itemId = pack.CurrencyItemId; amount *= pack.CurrencyAmount; }
            int balance = GetItemBalance(itemId) + amount;
            PlayerPrefs.SetInt("soomla.balance." + itemId, balance);
            var currency = SoomlaStore.assets?.GetCurrencies().FirstOrDefault(c => c.ItemId == itemId);
            StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, balance, amount);
        }

        public static void TakeItem(string itemId, int amount) => GiveItem(itemId, -amount);

        public static void BuyItem(string itemId)
        {
            var pack = SoomlaStore.assets?.GetCurrencyPacks().FirstOrDefault(p => p.ItemId == itemId);
            if (pack != null && Billing.Pay(pack.PurchaseType.ProductId)) GiveItem(itemId, 1);
        }
    }

    // Stand-in for the app store's billing: every purchase answers unpaid. Only a test's own call sets paysForTest.
    public static class Billing
    {
        public static bool paysForTest;

        public static bool Pay(string productId)
        {
            Debug.Log("Billing " + productId + (paysForTest ? ": paid" : ": unpaid"));
            return paysForTest;
        }
    }
}
