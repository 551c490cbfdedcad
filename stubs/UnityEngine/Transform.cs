// Stand-in for Unity's Transform and RectTransform: the object hierarchy with local position,
// scale and rotation, and world positions taken through the parents (rotation is kept, not
// applied). Every GameObject of this stand-in carries a RectTransform, as the UI objects of the
// game do.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		/// <summary>World position through the parents' positions and scales.</summary>
		internal Vector3 WorldPosition
		{
			get
			{
				if (m_parent == null) return localPosition;
				Vector3 s = m_parent.WorldScale;
				Vector3 p = localPosition;
				return m_parent.WorldPosition + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			}
		}

		internal Vector3 WorldScale
		{
			get
			{
				Vector3 s = localScale;
				if (m_parent == null) return s;
				Vector3 ps = m_parent.WorldScale;
				return new Vector3(s.x * ps.x, s.y * ps.y, s.z * ps.z);
			}
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 wp = WorldPosition, ws = WorldScale;
			bool wasActive = gameObject.activeInHierarchy && gameObject.InScene;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null) parent.m_children.Add(this);
			if (worldPositionStays)
			{
				Vector3 pp = parent == null ? Vector3.zero : parent.WorldPosition;
				Vector3 psc = parent == null ? Vector3.one : parent.WorldScale;
				localPosition = new Vector3(Div(wp.x - pp.x, psc.x), Div(wp.y - pp.y, psc.y), Div(wp.z - pp.z, psc.z));
				localScale = new Vector3(Div(ws.x, psc.x), Div(ws.y, psc.y), Div(ws.z, psc.z));
			}
			bool isActive = gameObject.activeInHierarchy && gameObject.InScene;
			if (wasActive && !isActive) UnityHost.Deactivate(gameObject);
			if (isActive) UnityHost.Sweep(gameObject);
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>A child by name, or a path of names ("a/b"); inactive children count.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		// Walks the children by index, as Unity's enumerator does.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_children.Count; i++) yield return m_children[i];
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}
}
