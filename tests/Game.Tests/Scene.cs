// The tests' one helper: it does Unity's part of loading a scene, putting in the objects that a
// scene or prefab of the game would hold (plain GameObjects with the project's components, the
// names, tags and children that the code looks up, blank placeholder sprites), and starts each
// test from an empty scene with its own PlayerPrefs folder. The first and title scenes are the
// example's (example/Program.cs); each other scene has its part in a Scene.<Area>.cs file.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static partial class Scene
	{
		static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();

		/// <summary>An empty engine with a fresh PlayerPrefs folder (or the given one, for a
		/// second start); scenes loaded later are filled by the builders given to On.</summary>
		public static string Reset(string dataPath = null)
		{
			dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			UnityHost.Echo = false;
			UnityHost.Reset(dataPath);
			s_builders.Clear();
			On("LogoScene", Program.FirstScene);
			On("TopScene", Program.TopScene);
			SceneManager.sceneLoaded += delegate(UnityEngine.SceneManagement.Scene s, LoadSceneMode m)
			{
				Action build;
				if (s_builders.TryGetValue(s.name, out build)) build();
			};
			return dataPath;
		}

		/// <summary>A fresh start: the first scene with its persistent managers.</summary>
		public static string Boot(string dataPath = null)
		{
			dataPath = Reset(dataPath);
			UnityHost.LoadScene("LogoScene");
			return dataPath;
		}

		/// <summary>What the named scene holds, put in whenever the game loads it.</summary>
		public static void On(string scene, Action build) { s_builders[scene] = build; }

		/// <summary>A plain object under the parent, with a tag and components.</summary>
		public static GameObject Obj(string name, GameObject parent = null, string tag = null, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (tag != null) go.tag = tag;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A prefab asset: built inactive so nothing runs, then kept out of the scene.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			build(root);
			return UnityHost.Prefab(root);
		}

		public static Sprite[] Sprites(string name, int count) { return Program.Sprites(name, count); }

		/// <summary>No message or coroutine of the game threw.</summary>
		public static void NoErrors()
		{
			Assert.True(UnityHost.Exceptions.Count == 0, string.Join("\n", UnityHost.Exceptions));
		}
	}
}
