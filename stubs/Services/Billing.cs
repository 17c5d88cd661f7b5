// Stand-in for the in-app billing plugin (Cross.Android.BillingControllerCustom, BillingProductId): a plain stand-in,
// not the real thing. There is no store here: every purchase request is logged and answered unpaid; nothing is granted.
using UnityEngine;

namespace Cross.Android
{
	/// <summary>Store products the code and its scenes name (the exchange cats are parsed from "cat" + cat number).</summary>
	public enum BillingProductId
	{
		eventcontinueticket,
		continueticket,
		cat22,
	}

	public class BillingControllerCustom : MonoBehaviour
	{
		public BillingProductId BillingProductId;

		/// <summary>Asks the store for the product: always unpaid, so no success message is ever sent.</summary>
		public void OnClickExecuteOnCode()
		{
			Debug.Log("[Billing] purchase of " + BillingProductId + " requested: unpaid, nothing granted");
		}
	}
}
