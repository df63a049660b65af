// Stand-in for BepInEx: plug-in attributes, a config file of `Key = Value` lines, and a console logger.
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
	public class BepInPlugin(string GUID, string Name, string Version) : Attribute
	{
		public string GUID { get; } = GUID;
	}

	public class BepInDependency(string GUID, string Version) : Attribute;

	public class BaseUnityPlugin : MonoBehaviour
	{
		protected ConfigFile Config { get; }
		protected ManualLogSource Logger { get; } = new();

		protected BaseUnityPlugin() => Config = new(Path.Combine("BepInEx", "config", GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
	}

	public class ManualLogSource
	{
		public void LogInfo(object data) => Console.WriteLine(data);
	}
}

namespace BepInEx.Configuration
{
	public class ConfigFile(string path)
	{
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
		{
			// Matches the key alone, ignoring the section, unlike BepInEx, which looks entries up
			// by section and key.
			var line = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).FirstOrDefault(p => p.Length == 2 && p[0].Trim() == key) : null;
			var value = line == null ? defaultValue : (T)Convert.ChangeType(line[1].Trim(), typeof(T));
			return new((T)description.AcceptableValues.Clamp(value));
		}
	}

	public class ConfigEntry<T>(T value)
	{
		/// <summary>
		/// Read-only here; BepInEx's Value also has a setter.
		/// </summary>
		public T Value => value;
	}

	public record ConfigDescription(string Description, AcceptableValueBase AcceptableValues);

	public abstract class AcceptableValueBase
	{
		public abstract object Clamp(object value);
	}

	public class AcceptableValueRange<T>(T min, T max) : AcceptableValueBase where T : IComparable
	{
		public override object Clamp(object value) => min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value;
	}
}
