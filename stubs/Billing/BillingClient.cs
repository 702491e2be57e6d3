// Stand-in for the phone's billing service (a plain stand-in): every purchase is answered unpaid.
using System;
using UnityEngine;

namespace Billing
{
	public class BillingClient
	{
		public static Func<string, bool> Answer = sku => false;

		public bool Purchase(string sku)
		{
			bool paid = Answer(sku);
			Debug.Log("[billing] " + sku + (paid ? ": paid" : ": not paid"));
			return paid;
		}

		public void Release()
		{
			Debug.Log("[billing] released");
		}
	}
}
