/*
 * Loads a beacon item from an asset bundle next to the plugin assembly, registers it as a
 * networked prefab and shop item, then applies Harmony patches. One patch switches an item's child
 * lights along with its meshes. The other patches sync the beacon's store price from host to
 * clients with named messages once a player object connects: the host applies its own config
 * value, and clients request the value and apply the host's reply.
 */
using BepInEx;
using BepInEx.Configuration;
using GameNetcodeStuff;
using HarmonyLib;
using LethalLib.Modules;
using UnityEngine;
using Unity.Netcode;
using System.Reflection;
using System.IO;

namespace LethalBeacons
{
	[BepInPlugin(GUID, "Leathal Beacons", "1.2.1")]
	[BepInDependency("evaisa.lethallib", "0.13.2")]
	public class BeaconsMod : BaseUnityPlugin
	{
		public const string GUID = "Pulsar.LETHALBEACONS";
		readonly Harmony harmony = new Harmony(GUID);
		
		public static ConfigEntry<int> beaconPrice;

		public static Item beaconItem;

		void Awake()
		{
			// Values outside 0–999 are rejected by the range, and 65 is the default.
			beaconPrice = Config.Bind(
				"Server-side",
				"Beacon Price",
				65,
				new ConfigDescription(
					"[Host only] The cost of a Beacon in the store. This will sync with other clients who have the mod.",
					new AcceptableValueRange<int>(0, 999)
				)
			);

			string assetDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The bundle file "itemmod" must sit in the same folder as the plugin DLL.
			string itemAssetDir = Path.Combine(assetDir, "itemmod");
			
			AssetBundle MainAssetBundle = AssetBundle.LoadFromFile(itemAssetDir);
			
			beaconItem = MainAssetBundle.LoadAsset<Item>("Assets/BeaconItem.asset");
			
			LethalLib.Modules.NetworkPrefabs.RegisterNetworkPrefab(beaconItem.spawnPrefab);
			LethalLib.Modules.Utilities.FixMixerGroups(beaconItem.spawnPrefab);
			// Registered at the local config price; the synced price later replaces it through
			// UpdateShopItemPrice.
			LethalLib.Modules.Items.RegisterShopItem(beaconItem, beaconPrice.Value);

			// Applies every Harmony-attributed class in this assembly, including the two below.
			harmony.PatchAll();
			Logger.LogInfo("ITEM HAS BEEN PATCHED");
		}
	}

	[HarmonyPatch(typeof(GrabbableObject))]
	[HarmonyPatch("EnableItemMeshes")]
	public class PatchedObject
	{
		/// <summary>
		/// Returning true still runs the original EnableItemMeshes, so hiding an item's meshes also
		/// turns off its lights.
		/// </summary>
		static bool Prefix(GrabbableObject __instance, bool enable)
		{
			Debug.Log("Settings lights to " + enable);
			foreach (var light in __instance.GetComponentsInChildren<Light>())
			{
				light.enabled = enable;
			}
			return true;
		}
	}

	[HarmonyPatch]
	public class NetworkingBeaconPrice
	{
		static bool syncStatus = false;
		/// <summary>
		/// Clients keep this price until the host replies.
		/// </summary>
		static int beaconprice = 65;

		[HarmonyPatch(typeof(StartOfRound), "Awake")]
		[HarmonyPostfix]
		public static void ResetValues()
		{
			syncStatus = false;
		}

		[HarmonyPatch(typeof(PlayerControllerB), "ConnectClientToPlayerObject")]
		[HarmonyPostfix]
		public static void Init()
		{
			syncStatus = false;
			// The host handles requests and clients handle replies, so each side registers only
			// the handler it receives on.
			if (NetworkManager.Singleton.IsServer)
			{
				NetworkManager.Singleton.CustomMessagingManager.RegisterNamedMessageHandler("LethalBeacons.OnRequestSyncServerRpc", OnRequestSyncServerRpc);
				beaconprice = BeaconsMod.beaconPrice.Value;
				OnSyncedWithServer();
			}
			else if (NetworkManager.Singleton.IsClient)
			{
				NetworkManager.Singleton.CustomMessagingManager.RegisterNamedMessageHandler("LethalBeacons.OnRequestSyncClientRpc", OnRequestSyncClientRpc);
				RequestSyncWithServer();
			}
		}

		static void RequestSyncWithServer()
		{
			// The request carries no payload, so the buffer size is zero.
			using var writer = new FastBufferWriter(0, Unity.Collections.Allocator.Temp);
			NetworkManager.Singleton.CustomMessagingManager.SendNamedMessage("LethalBeacons.OnRequestSyncServerRpc", NetworkManager.ServerClientId, writer);
		}

		static void OnRequestSyncServerRpc(ulong clientId, FastBufferReader reader)
		{
			if (!NetworkManager.Singleton.IsServer)
				return;

			// Four bytes hold exactly one int.
			using var writer = new FastBufferWriter(4, Unity.Collections.Allocator.Temp);
			writer.WriteValue(beaconprice);

			NetworkManager.Singleton.CustomMessagingManager.SendNamedMessage("LethalBeacons.OnRequestSyncClientRpc", clientId, writer);
		}

		static void OnRequestSyncClientRpc(ulong clientId, FastBufferReader reader)
		{
			// The host already applied its own price, so only pure clients read the reply.
			if (!NetworkManager.Singleton.IsClient || NetworkManager.Singleton.IsServer)
				return;

			// Reads the same 4-byte int the host wrote.
			reader.ReadValue(out beaconprice);
			OnSyncedWithServer();
		}

		static void OnSyncedWithServer()
		{
			syncStatus = true;
			LethalLib.Modules.Items.UpdateShopItemPrice(BeaconsMod.beaconItem, beaconprice);
		}
	}
}
