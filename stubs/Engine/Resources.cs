// Stand-in for the engine's Resources and PlayerPrefs. Resources are read from the Resources
// folder beside the program: a ScriptableObject from <path>.asset (JSON, by the engine's rule:
// public and [SerializeField] fields, not properties, not [NonSerialized]), a clip from <path>.wav.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

		/// <summary>
		/// Only ScriptableObject and AudioClip load in this stub, from files beside the program;
		/// any other type or a missing file gives null, while Unity also loads prefabs, textures
		/// and other assets.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".asset"))
				asset = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file + ".asset"), typeof(T), settings);
			else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
				asset = LoadWav(file + ".wav");
			if (asset != null) asset.name = Path.GetFileName(path);
			return (T)asset;
		}

		static AudioClip LoadWav(string file)
		{
			using (var reader = new BinaryReader(File.OpenRead(file)))
			{
				reader.ReadBytes(12); // RIFF header
				int channels = 1, frequency = 1, bytesPerSample = 1, dataSize = 0;
				while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
				{
					var id = new string(reader.ReadChars(4));
					var size = reader.ReadInt32();
					var next = reader.BaseStream.Position + size;
					if (id == "fmt ")
					{
						reader.ReadInt16();
						channels = reader.ReadInt16();
						frequency = reader.ReadInt32();
						reader.ReadBytes(6);
						bytesPerSample = reader.ReadInt16() / 8;
					}
					else if (id == "data")
						dataSize = size;
					reader.BaseStream.Position = next;
				}
				return AudioClip.Create(Path.GetFileNameWithoutExtension(file), dataSize / (channels * bytesPerSample), channels, frequency, false);
			}
		}

		class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var members = new List<MemberInfo>();
				for (var t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField)))
							members.Add(f);
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				property.Readable = property.Writable = true;
				return property;
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, so nothing persists between runs as Unity's PlayerPrefs
		/// does.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
	}
}
