// Stand-in for the app-store billing SDK behind the bug shop (the game's files hold none): it keeps the
// products it is given with their prices, and answers a purchase or a restore on a later frame, never
// inside the call. Every purchase is answered unpaid (cancelled); only the tests can make the store
// answer paid (AnswerPaid is internal, visible to the test assembly alone). Non-consumables bought paid
// are remembered and handed back by RestorePurchases.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Billing
{
	public static class Store
	{
		internal static bool AnswerPaid;

		private static readonly Dictionary<string, float> s_Prices = new Dictionary<string, float>();
		private static readonly HashSet<string> s_NonConsumables = new HashSet<string>();
		private static readonly HashSet<string> s_Owned = new HashSet<string>();

		public static void AddProduct(string id, float price, bool consumable)
		{
			s_Prices[id] = price;
			if (!consumable)
				s_NonConsumables.Add(id);
		}

		// The store's price text for a product.
		public static string Price(string id)
		{
			return s_Prices[id].ToString("$0.00", CultureInfo.InvariantCulture);
		}

		// Answers done(true) when paid, done(false) when cancelled.
		public static void Purchase(string id, Action<bool> done)
		{
			bool paid = AnswerPaid && s_Prices.ContainsKey(id);
			if (paid && s_NonConsumables.Contains(id))
				s_Owned.Add(id);
			NextFrame.Run(() => done(paid));
		}

		// Answers the non-consumables owned.
		public static void RestorePurchases(Action<string[]> done)
		{
			string[] owned = new List<string>(s_Owned).ToArray();
			NextFrame.Run(() => done(owned));
		}
	}
}
