// Stand-in for Unity's UnityEngine.Resources: a GameObject is read from a view file
// <dataPath>/Resources/<path>.prefab (see ViewLoader), a TextAsset from <path>.xml/.txt/.json/.bytes;
// art (sprites, textures, materials, clips...) is a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly string[] kTextExtensions = { ".xml", ".txt", ".json", ".bytes" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + "|" + path;
			Object cached;
			if (sCache.TryGetValue(key, out cached) && cached) return cached;
			Object result = LoadFile(path, type);
			// Unity returns null when nothing is found at the path; here a non-abstract type other
			// than Object, GameObject, TextAsset and components gets a placeholder instead.
			if (result == null && IsPlaceholderType(type))
			{
				result = CreatePlaceholder(type);
				result.name = Path.GetFileName(path);
			}
			if (result != null) sCache[key] = result;
			return result;
		}

		static Object LoadFile(string path, Type type)
		{
			string basePath = Path.Combine(Application.dataPath, "Resources", path);
			bool wantsAny = type == typeof(Object);
			if (wantsAny || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (File.Exists(basePath + ".prefab"))
				{
					Object cached;
					GameObject go;
					if (sCache.TryGetValue("prefab|" + path, out cached) && cached) go = (GameObject)cached;
					else
					{
						go = ViewLoader.Load(basePath + ".prefab", Path.GetFileName(path));
						sCache["prefab|" + path] = go;
					}
					if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
					return go;
				}
			}
			if (wantsAny || type == typeof(TextAsset))
			{
				Object cached;
				if (sCache.TryGetValue("text|" + path, out cached) && cached) return cached;
				foreach (string ext in kTextExtensions)
				{
					if (!File.Exists(basePath + ext)) continue;
					TextAsset t = new TextAsset(File.ReadAllBytes(basePath + ext));
					t.name = Path.GetFileName(path);
					sCache["text|" + path] = t;
					return t;
				}
			}
			return null;
		}

		static bool IsPlaceholderType(Type type)
		{
			return type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset)
				&& !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
		}

		static Object CreatePlaceholder(Type type)
		{
			try
			{
				return (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		// the views and text files of a folder, in name order
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> result = new List<Object>();
			string dir = Path.Combine(Application.dataPath, "Resources", path);
			if (!Directory.Exists(dir)) return result.ToArray();
			List<string> names = new List<string>();
			foreach (string file in Directory.GetFiles(dir))
			{
				string n = Path.GetFileNameWithoutExtension(file);
				if (!names.Contains(n)) names.Add(n);
			}
			names.Sort(StringComparer.Ordinal);
			foreach (string n in names)
			{
				Object o = Load(path.Length == 0 ? n : path + "/" + n, systemTypeInstance);
				if (o != null && systemTypeInstance.IsInstanceOfType(o)) result.Add(o);
			}
			return result.ToArray();
		}

		internal static void ClearCache() { sCache.Clear(); }
	}
}
