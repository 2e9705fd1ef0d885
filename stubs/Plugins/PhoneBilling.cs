// Stand-in for the phone's billing SDK that PurchaseManager orders through. No payment is taken
// here, so every order answers unpaid; only a test may set AnswerPaid to make it answer paid.
using System;
using UnityEngine;

namespace PhoneSdk
{
	public static class Billing
	{
		// Set only by tests.
		public static bool AnswerPaid = false;

		public static void Pay(int productId, Action<int> onPaid, Action<int> onFailed)
		{
			Debug.Log("[SDK] order " + productId + (AnswerPaid ? " paid" : " unpaid"));
			if (AnswerPaid)
			{
				onPaid(productId);
			}
			else
			{
				onFailed(productId);
			}
		}
	}
}
