/*
 * Runs the mod against the stubs: loads it, starts a round, joins host 0 and client 1, prints the
 * beacon's store price, then hides a beacon's meshes and prints whether its lamp is on.
 */
#:project ../src/LethalBeacons.csproj
#:property PublishAot=false
using GameNetcodeStuff;
using LethalBeacons;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;

new GameObject().AddComponent<BeaconsMod>();
new GameObject().AddComponent<StartOfRound>();
foreach (ulong clientId in new ulong[] { 0, 1 })
{
	NetworkManager.Singleton = new NetworkManager(clientId);
	new GameObject().AddComponent<PlayerControllerB>().ConnectClientToPlayerObject();
}
Console.WriteLine("Beacon store price: " + Items.ShopPrices[BeaconsMod.beaconItem]);

var beacon = new GameObject();
var lamp = beacon.AddComponent<Light>();
beacon.AddComponent<GrabbableObject>().EnableItemMeshes(false);
Console.WriteLine("Lamp on: " + lamp.enabled);
