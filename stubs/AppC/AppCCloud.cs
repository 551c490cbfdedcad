// Stand-in for the appC Cloud purchase SDK: a billing service, so it answers unpaid. Every item
// count starts at 0 and the purchase view buys nothing; a count changes only through
// SetItemCount/AddItemCount (the game zeroes a count after crediting it; only a test raises one).
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
	public enum API { Purchase }

	public class PurchaseItem
	{
		internal PurchaseItem(int count) { Count = count; }
		public int Count { get; private set; }
	}

	public class PurchaseController
	{
		static readonly Dictionary<string, int> s_counts = new Dictionary<string, int>();
		static PurchaseController() { UnityHost.ResetHooks += delegate { s_counts.Clear(); }; }

		public PurchaseItem GetItem(string itemId)
		{
			int count;
			s_counts.TryGetValue(itemId, out count);
			return new PurchaseItem(count);
		}

		public void SetItemCount(string itemId, int count) { s_counts[itemId] = count; }
		public void AddItemCount(string itemId, int count) { s_counts[itemId] = GetItem(itemId).Count + count; }

		/// <summary>Opens no store: nothing is bought.</summary>
		public void OpenPurchaseView() { Debug.Log("AppCCloud: purchase view opened; nothing bought"); }
	}

	readonly PurchaseController m_purchase = new PurchaseController();
	bool m_started;

	public AppCCloud On(API api) { return this; }
	public AppCCloud Start() { m_started = true; return this; }
	public PurchaseController Purchase { get { return m_started ? m_purchase : null; } }
}
