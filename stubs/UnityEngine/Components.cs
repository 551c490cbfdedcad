// Stand-in for Unity's built-in components and assets: 2D colliders and Rigidbody2D (stepped by
// UnityHost), Animator, ParticleSystem, renderers, Canvas, AudioSource, and the Sprite/Texture2D
// assets (blank placeholders). Plain state, nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	/// <summary>Forces change its velocity; each frame gravity pulls it and the velocity moves it.</summary>
	public sealed class Rigidbody2D : Component
	{
		internal Vector2 m_velocity;
		public void AddForce(Vector2 force)
		{
			// Velocity grows by force times the frame step, as Unity does for a body of mass 1;
			// this stub has no mass.
			m_velocity = new Vector2(m_velocity.x + force.x * UnityHost.FrameStep, m_velocity.y + force.y * UnityHost.FrameStep);
		}
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public struct AnimatorStateInfo
	{
		internal int m_hash;
		public int fullPathHash { get { return m_hash; } }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] internal readonly List<string> m_triggers = new List<string>();
		int m_state;

		/// <summary>
		/// A trigger is only recorded and never changes the state, unlike Unity, where it can start
		/// a transition; only Play sets the state.
		/// </summary>
		public void SetTrigger(string name) { m_triggers.Add(name); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { m_state = stateNameHash; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_hash = m_state }; }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed { get; set; } = 1;
		public int maxParticles { get; set; } = 1000;
		public Color startColor { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class ParticleSystemRenderer : Renderer { }

	public class Canvas : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>A PNG of this blank (white) texture.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteBE(ihdr, 0, (uint)width);
			WriteBE(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 2;  // 8-bit RGB
			Chunk(png, "IHDR", ihdr);
			MemoryStream raw = new MemoryStream();
			byte[] row = new byte[1 + width * 3];
			for (int i = 1; i < row.Length; i++) row[i] = 255;
			for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBE(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			byte[] tail = new byte[4];
			WriteBE(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}
	}

	/// <summary>A blank placeholder sprite: a name, its texture and the rectangle it covers.</summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect textureRect { get; internal set; }
	}
}
