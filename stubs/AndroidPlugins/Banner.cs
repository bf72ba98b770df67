// Stand-in for the Java banner-ad plugin: no ad service is reached; it prints the banner that it
// would show, and hides it once the store stand-in's record says that the remove-ads item is bought.
using System;

namespace arkeeper.valdebex.unityGooglePlugIn {
	public class playads {
		bool shown;

		public playads(string admobId, int position, int size, int maxNumClicksPerDay) {
			Console.WriteLine("banner " + size + " shown at position " + position + " for " + admobId);
			shown = true;
		}

		public void checkBuyedAds() {
			if (shown && unityInAppPurchase.MainInAppPurchase.bought) {
				Console.WriteLine("banner hidden: remove-ads is bought");
				shown = false;
			}
		}
	}
}
