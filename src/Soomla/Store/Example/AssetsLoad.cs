using Soomla.Store;


namespace Soomla.Store.Example{
	/// <summary>
	/// Store asset list handed to Soomla; the getters below decide which currencies and packs
	/// exist.
	/// </summary>
	public class AssetsLoad : IStoreAssets {
		/// <summary>
		/// Soomla compares this number to decide whether stored asset metadata must be rebuilt, so
		/// raise it after changing any item.
		/// </summary>
		public int GetVersion() {
			return 0;
		}
		/// <summary>
		/// The item id "Nuggets" must match the currency string each pack names and the id passed
		/// to StoreInventory.GiveItem.
		/// </summary>
		public static VirtualCurrency Nuggets = new VirtualCurrency(
			"Nuggets",																		// name
			"Nugget currency",																// description
			"Nuggets"																		// item id
		);
		public static VirtualCurrencyPack p1 = new VirtualCurrencyPack(
			"100 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"100",																											// item id
			100,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "android.test.purchased322", 0.99) 														// purchase type and price
		);


		public static VirtualCurrencyPack p2 = new VirtualCurrencyPack(
			"200 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"200",																											// item id
			200,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "android.test.purchased77", 0.99) 														// purchase type and price
			);

		public static VirtualCurrencyPack p3 = new VirtualCurrencyPack(
			"300 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"300",																											// item id
			300,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "android.test.purchased22", 0.99) 														// purchase type and price
			);

		public static VirtualCurrencyPack p4 = new VirtualCurrencyPack(
			"400 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"400",																											// item id
			400,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "android.test.purchased3", 0.99) 														// purchase type and price
			);

		public static VirtualCurrencyPack p5 = new VirtualCurrencyPack(
			"500 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"500",																											// item id
			500,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "android.test.purchased33", 0.99) 														// purchase type and price
			);
		/// <summary>
		/// This pack is listed as 600 nuggets but grants 12000 and costs 1.99, unlike the 0.99
		/// packs.
		/// </summary>
		public static VirtualCurrencyPack p6 = new VirtualCurrencyPack(
			"600 nuggets buy",																								// name
			"You bought some nuggets",																						// description
			"600",																											// item id
			12000,																												// number of currencies in the pack
			"Nuggets",																										// the currency associated with this pack
			new PurchaseWithMarket( "bought_nuggets", 1.99) 																// purchase type and price
			);


		/// <summary>
		/// Only one currency exists; every pack must reference its item id.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {return new VirtualCurrency[]{Nuggets};}
		/// <summary>
		/// Order here is the order packs are registered with the store.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks() {return new VirtualCurrencyPack[]{p1,p2,p3,p4,p5,p6};}
		/// <summary>
		/// No goods or categories are sold, so both return empty arrays rather than null.
		/// </summary>
		public VirtualGood[] GetGoods() {return new VirtualGood[0];}
		public VirtualCategory[] GetCategories() {return new VirtualCategory[0];}

		#region consumables
		/// <summary>
		/// These must stay equal to the market ids passed to PurchaseWithMarket above, or the
		/// constants name products the store does not know.
		/// </summary>
		public const string N_100 = "android.test.purchased322";			// product id for 100 nuggets
		public const string N_200 = "android.test.purchased77";			// product id for 200 nuggets
		public const string N_300 = "android.test.purchased22";			// product id for 300 nuggets
		public const string N_400 = "android.test.purchased3";			// product id for 400 nuggets
		public const string N_500 = "android.test.purchased33";			// product id for 500 nuggets
		public const string N_600 = "bought_nuggets";			// product id for 600 nuggets

		#endregion
	}
}
