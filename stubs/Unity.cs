// Stand-in for the Unity engine: components on game objects, lights, the console log and asset bundles.
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		internal GameObject gameObject;

		/// <summary>
		/// Own components only; Unity also searches children.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().ToArray();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour;

	public class Light : Behaviour;

	public class GameObject
	{
		internal readonly List<Component> components = [];

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AssetBundle
	{
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new() : null;

		/// <summary>
		/// Any name yields a new T; Unity returns null when missing.
		/// </summary>
		public T LoadAsset<T>(string name) where T : new() => new();
	}
}

namespace Unity.Collections
{
	public enum Allocator
	{
		Temp
	}
}
