// Stand-in for the Unity Analytics service (UnityEngine.Analytics): prints the events it is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string name, IDictionary<string, object> data)
		{
			Engine.Log("analytics: " + name + " " + string.Join(" ", data.Select(p => p.Key + "=" + p.Value)));
		}
		public static void Transaction(string productId, decimal amount, string currency)
		{
			Engine.Log("analytics: transaction " + productId + " " + amount + " " + currency);
		}
	}
}
