// The start: does Unity's part for the game's first scene. It puts in the first scene's objects
// with the project's real classes (the persistent managers, a Canvas, the logo), puts in the
// title scene's objects when the game loads it, runs the frames for the seconds given (default
// 10) and prints the game's own log. The tests build on the same scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
		UnityHost.Reset(Path.Combine(Path.GetTempPath(), "petgame-example"));
		SceneManager.sceneLoaded += delegate(Scene s, LoadSceneMode m)
		{
			if (s.name == "LogoScene") FirstScene();
			if (s.name == "TopScene") TopScene();
		};
		UnityHost.LoadScene("LogoScene");
		UnityHost.Run(seconds);
		Console.WriteLine("After " + seconds + " s: scene " + Application.loadedLevelName);
	}

	/// <summary>The first scene: the managers that persist across scenes, and the logo.</summary>
	public static void FirstScene()
	{
		Common();
		Manager<DataManager>("DataManager");
		Manager<EventManager>("EventManager");
		Manager<QuestManager>("QuestManager");
		Manager<LibraryManager>("LibraryManager");
		TouchManager touch = Manager<TouchManager>("TouchManager");
		touch.touch = Prefab("Touch", "Touch", typeof(CircleCollider2D), typeof(TouchObjCtrl));
		touch.touch.GetComponent<CircleCollider2D>().isTrigger = true;
		Manager<FadeManager>("FadeManager").g_fadeImage = Prefab("FadeImage", "FadeImage", typeof(Image));
		Manager<AdfuriManager>("AdfuriManager");
		FelloPushManager push = Manager<FelloPushManager>("FelloManager");
		push.name = "FelloPush";
		push.gameObject.AddComponent<FelloPush>();
		SoundManager sound = Manager<SoundManager>("SoundManager");
		sound.BGMClips = Clips("BGM", 8);
		sound.SEClips = Clips("SE", 35);
		new GameObject("AppC").AddComponent<AppC>();
		new GameObject("launch").AddComponent<launch>();
		new GameObject("LogoBack").AddComponent<LogoBackCtrl>();
	}

	/// <summary>The title: its background takes the tap.</summary>
	public static void TopScene()
	{
		Common();
		GameObject back = new GameObject("TopBack");
		back.transform.SetParent(GameObject.Find("Canvas").transform, false);
		back.AddComponent<TopBackCtrl>();
		back.AddComponent<BoxCollider2D>().size = new Vector2(Screen.width, Screen.height);
	}

	/// <summary>What every scene holds: the UI manager, the Canvas and the banner.</summary>
	public static void Common()
	{
		new GameObject("UIManager").AddComponent<UIManager>();
		GameObject canvas = new GameObject("Canvas");
		canvas.tag = "Canvas";
		canvas.AddComponent<Canvas>();
		new GameObject("NendAdBanner").AddComponent<NendUnityPlugin.AD.NendAdBanner>();
	}

	// The sizes of the inspector's sprite arrays: the character forms (8 for the first character,
	// 10 for each of the others), the 38 library characters, 21 rewards, 20 lost items, and 10 food
	// and exercise kinds.
	static readonly Dictionary<string, int> SpriteCounts = new Dictionary<string, int>
	{
		{ "As_Aka_c", 8 }, { "As_Aka_cf", 8 }, { "As_Twe_c", 8 }, { "As_AkaName", 38 },
		{ "As_Gohoubi", 21 }, { "As_GohName", 21 }, { "As_Usemono", 20 }, { "As_UseName", 20 }
	};

	/// <summary>A manager on an object tagged with its name, its sprite fields filled with blank
	/// placeholders.</summary>
	static T Manager<T>(string tag) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.tag = tag;
		T manager = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			int count;
			if (f.FieldType == typeof(Sprite)) f.SetValue(manager, UnityHost.BlankSprite(f.Name, 64, 64));
			if (f.FieldType == typeof(Sprite[])) f.SetValue(manager, Sprites(f.Name, SpriteCounts.TryGetValue(f.Name, out count) ? count : 10));
		}
		return manager;
	}

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = UnityHost.BlankSprite(name + i, 64, 64);
		return sprites;
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = UnityHost.Clip(name + i);
		return clips;
	}

	/// <summary>A prefab asset with a tag and components, built inactive so that nothing runs.</summary>
	public static GameObject Prefab(string name, string tag, params Type[] components)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		root.tag = tag;
		foreach (Type t in components) root.AddComponent(t);
		return UnityHost.Prefab(root);
	}
}
