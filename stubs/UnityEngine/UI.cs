// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events), EventSystems and
// SceneManagement: plain component state, nothing is drawn. Button.onClick and the other events
// call their listeners when invoked.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CloneEvent();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> m_calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void Invoke() { foreach (UnityAction a in m_calls.ToArray()) a(); }
		internal override UnityEventBase CloneEvent()
		{
			UnityEvent e = (UnityEvent)MemberwiseClone();
			e.m_calls = new List<UnityAction>(m_calls);
			return e;
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_calls.ToArray()) a(arg0); }
		internal override UnityEventBase CloneEvent()
		{
			UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone();
			e.m_calls = new List<UnityAction<T0>>(m_calls);
			return e;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
	}

	public class PointerEventData { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Raised after Application.LoadLevel has emptied the scene; the host puts the
		/// new scene's objects in from here.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(string name)
		{
			if (sceneLoaded != null) sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		/// <summary>Sizes the RectTransform to the sprite.</summary>
		public void SetNativeSize()
		{
			if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public bool IsInteractable() { return interactable; }
		/// <summary>
		/// Does nothing here; in Unity it makes this the current selection of the event system.
		/// </summary>
		public void Select() { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class Slider : Selectable
	{
		public float value { get; set; }
	}

	public class Mask : UIBehaviour { }

	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth { get; set; } = -1;
		public float preferredHeight { get; set; } = -1;
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		Vector2 m_normalizedPosition;
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public Vector2 velocity { get; set; }

		/// <summary>Moving the content tells the listeners.</summary>
		public Vector2 normalizedPosition
		{
			get { return m_normalizedPosition; }
			set { m_normalizedPosition = value; onValueChanged.Invoke(value); }
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
