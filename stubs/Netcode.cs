// Stand-in for Unity Netcode: the managers of one process are the peers of one session.
using Unity.Collections;

namespace Unity.Netcode
{
	public class NetworkManager
	{
		public const ulong ServerClientId = 0;
		internal static readonly Dictionary<ulong, NetworkManager> peers = [];
		public static NetworkManager Singleton;
		public readonly ulong LocalClientId;
		public readonly CustomMessagingManager CustomMessagingManager;

		public NetworkManager(ulong clientId)
		{
			LocalClientId = clientId;
			CustomMessagingManager = new(this);
			peers[clientId] = this;
		}

		public bool IsServer => LocalClientId == ServerClientId;
		/// <summary>
		/// Always true here, unlike Netcode, where a dedicated server is not a client.
		/// </summary>
		public bool IsClient => true;
	}

	public class CustomMessagingManager(NetworkManager manager)
	{
		readonly Dictionary<string, Action<ulong, FastBufferReader>> handlers = [];

		public void RegisterNamedMessageHandler(string name, Action<ulong, FastBufferReader> handler) => handlers[name] = handler;

		/// <summary>
		/// Calls the receiver's handler immediately in-process, unlike Netcode, which delivers
		/// through the network transport.
		/// </summary>
		public void SendNamedMessage(string name, ulong clientId, FastBufferWriter writer)
		{
			var peer = NetworkManager.peers[clientId];
			if (peer.CustomMessagingManager.handlers.TryGetValue(name, out var handler))
			{
				NetworkManager.Singleton = peer;
				handler(manager.LocalClientId, new(writer.stream.ToArray()[..(int)writer.stream.Position]));
				NetworkManager.Singleton = manager;
			}
		}
	}

	public class FastBufferWriter(int size, Allocator allocator) : IDisposable
	{
		internal readonly MemoryStream stream = new(new byte[size]);

		public void WriteValue(int value) => new BinaryWriter(stream).Write(value);

		public void Dispose() => stream.Dispose();
	}

	public class FastBufferReader(byte[] data)
	{
		readonly BinaryReader reader = new(new MemoryStream(data));

		public void ReadValue(out int value) => value = reader.ReadInt32();
	}
}
