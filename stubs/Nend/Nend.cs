// Stand-in for the nend ad SDK (NendUnityPlugin): an ad service that can't be had here. The
// banner component and the interstitial keep and log their state; nothing is shown.
using System.Collections.Generic;
using UnityEngine;
using NendUnityPlugin.Layout;

namespace NendUnityPlugin.Common
{
	[System.Flags]
	public enum Gravity { LEFT = 3, RIGHT = 5, CENTER_HORIZONTAL = 1, TOP = 48, BOTTOM = 80, CENTER_VERTICAL = 16 }
}

namespace NendUnityPlugin.Layout
{
	public enum ComplexUnit { PX, DIP }

	public interface NendAdLayoutBuilder { }

	/// <summary>Collects the layout the caller asks for.</summary>
	public class NendAdDefaultLayoutBuilder : NendAdLayoutBuilder
	{
		public int gravity;
		public float marginTop, marginBottom;
		public ComplexUnit unit = ComplexUnit.PX;

		public NendAdDefaultLayoutBuilder Gravity(int gravity) { this.gravity = gravity; return this; }
		public NendAdDefaultLayoutBuilder Gravity(NendUnityPlugin.Common.Gravity gravity) { return Gravity((int)gravity); }
		public NendAdDefaultLayoutBuilder MarginTop(float value) { marginTop = value; return this; }
		public NendAdDefaultLayoutBuilder MarginBottom(float bottom) { marginBottom = bottom; return this; }
		public NendAdDefaultLayoutBuilder Unit(ComplexUnit unit) { this.unit = unit; return this; }
	}
}

namespace NendUnityPlugin.AD
{
	/// <summary>The banner component: shown, paused and laid out as asked.</summary>
	public class NendAdBanner : MonoBehaviour
	{
		public bool IsShown { get; private set; }
		public bool IsPaused { get; private set; }
		public NendAdLayoutBuilder CurrentLayout { get; private set; }

		public void Show() { IsShown = true; Debug.Log("NendAdBanner: Show"); }
		public void Hide() { IsShown = false; Debug.Log("NendAdBanner: Hide"); }
		public void Resume() { IsPaused = false; Debug.Log("NendAdBanner: Resume"); }
		public void Pause() { IsPaused = true; Debug.Log("NendAdBanner: Pause"); }
		public void Layout(NendAdLayoutBuilder builder) { CurrentLayout = builder; Debug.Log("NendAdBanner: Layout"); }
	}

	/// <summary>The interstitial: loads a spot and counts what it shows.</summary>
	public class NendAdInterstitial
	{
		static NendAdInterstitial s_instance;
		static NendAdInterstitial() { UnityHost.ResetHooks += delegate { s_instance = null; }; }

		public static NendAdInterstitial Instance { get { return s_instance ?? (s_instance = new NendAdInterstitial()); } }

		public readonly List<string> LoadedSpots = new List<string>();
		public int ShowCount { get; private set; }

		public void Load(string apiKey, string spotId) { LoadedSpots.Add(spotId); Debug.Log("NendAdInterstitial: Load " + spotId); }
		public void Show() { ShowCount++; Debug.Log("NendAdInterstitial: Show"); }
	}
}
