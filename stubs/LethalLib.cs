// Stand-in for LethalLib: registered network prefabs and each item's store price, kept in memory.
using UnityEngine;

namespace LethalLib.Modules
{
	public static class NetworkPrefabs
	{
		static readonly List<GameObject> prefabs = [];

		public static void RegisterNetworkPrefab(GameObject prefab) => prefabs.Add(prefab);
	}

	public static class Utilities
	{
		public static void FixMixerGroups(GameObject prefab)
		{
		}
	}

	public static class Items
	{
		public static readonly Dictionary<Item, int> ShopPrices = [];

		public static void RegisterShopItem(Item item, int price) => ShopPrices[item] = price;

		public static void UpdateShopItemPrice(Item item, int price) => ShopPrices[item] = price;
	}
}
