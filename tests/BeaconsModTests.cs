/*
 * Checks BeaconsMod through the stubs: a config file pricing the beacon at 120 is written and the
 * mod loaded once, then tests check the store price, the lamp following the item's meshes, and a
 * joining client taking the host's price.
 */
using GameNetcodeStuff;
using LethalBeacons;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;
using Xunit;

public class BeaconsModTests
{
	/// <summary>
	/// Read once at load, since the join test later overwrites ShopPrices.
	/// </summary>
	static readonly int priceOnLoad;

	static BeaconsModTests()
	{
		Directory.CreateDirectory("BepInEx/config");
		File.WriteAllText("BepInEx/config/Pulsar.LETHALBEACONS.cfg", "[Server-side]\nBeacon Price = 120\n");
		new GameObject().AddComponent<BeaconsMod>();
		priceOnLoad = Items.ShopPrices[BeaconsMod.beaconItem];
	}

	[Fact]
	public void StoreSellsTheBeaconAtTheConfigPrice() => Assert.Equal(120, priceOnLoad);

	[Fact]
	public void LampGoesOffAndOnWithTheMeshes()
	{
		var beacon = new GameObject();
		var lamp = beacon.AddComponent<Light>();
		var item = beacon.AddComponent<GrabbableObject>();
		item.EnableItemMeshes(false);
		Assert.False(lamp.enabled);
		item.EnableItemMeshes(true);
		Assert.True(lamp.enabled);
	}

	[Fact]
	public void JoiningClientTakesTheHostsPrice()
	{
		Join(0);
		// Client 1 must replace this local value with the host's 120.
		Items.ShopPrices[BeaconsMod.beaconItem] = 65;
		Join(1);
		Assert.Equal(120, Items.ShopPrices[BeaconsMod.beaconItem]);
	}

	static void Join(ulong clientId)
	{
		NetworkManager.Singleton = new NetworkManager(clientId);
		new GameObject().AddComponent<PlayerControllerB>().ConnectClientToPlayerObject();
	}
}
