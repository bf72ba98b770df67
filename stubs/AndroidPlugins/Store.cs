// Stand-in for the Java in-app purchase plugin: no store is reached. The purchase record starts
// unpaid and every purchase comes back unpaid; only a test sets bought.
using System;

namespace arkeeper.valdebex.unityInAppPurchase {
	public class MainInAppPurchase {
		public static bool bought;
		readonly string sku;

		public MainInAppPurchase(string publicKey, string sku, string preferenceKey, string preferencesName) {
			this.sku = sku;
		}

		public bool checkBuyedAds() {
			return bought;
		}

		public void buyItem() {
			Console.WriteLine("store: purchase of " + sku + " started; answered unpaid");
		}
	}
}
