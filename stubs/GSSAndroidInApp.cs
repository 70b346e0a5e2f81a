// Stand-in for the GSSAndroidInApp billing plug-in: it answers unpaid. Nothing is bought and nothing is sent,
// unless a test's own call lets the purchase that was asked go through.
using UnityEngine;

namespace GSSAndroidInApp
{
	public static class AndroidInAppPurchases
	{
		static string askedSku;
		static MonoBehaviour askedBy;

		public static void PurchaseItem(string sku, MonoBehaviour listener) { askedSku = sku; askedBy = listener; }

		/// <summary>For a test's own call only: the purchase asked goes through, and PurchaseSuccessful(sku) reaches the listener.</summary>
		public static void LetPurchaseThroughForTest()
		{
			if (askedBy) askedBy.SendMessage("PurchaseSuccessful", askedSku);
			Forget();
		}

		internal static void Forget() { askedSku = null; askedBy = null; }
	}
}
