// Stand-ins for the game's classes, its logic left out: the methods are there to be patched and called.
using UnityEngine;

public class Item
{
	public GameObject spawnPrefab = new();
}

public class GrabbableObject : MonoBehaviour
{
	public void EnableItemMeshes(bool enable)
	{
	}
}

public class StartOfRound : MonoBehaviour
{
	void Awake()
	{
	}
}

namespace GameNetcodeStuff
{
	public class PlayerControllerB : MonoBehaviour
	{
		public void ConnectClientToPlayerObject()
		{
		}
	}
}
