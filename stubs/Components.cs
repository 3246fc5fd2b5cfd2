// Stand-in for the Unity engine's components and assets (UnityEngine): they hold values; what the engine would show or play goes out as one Debug.Log line.
using System;
using System.Collections.Generic;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 inertiaTensor;
	}

	public class Collider : Component { }

	public class Joint : Component
	{
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public class ConfigurableJoint : Joint { }

	public class HingeJoint : Joint { }

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	/// <summary>The host fills in what the physics engine would.</summary>
	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct RaycastHit { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = new Color(1, 1, 1);
		public Vector2 mainTextureOffset;
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats[propertyName]; }
	}

	public class Renderer : Component
	{
		Material[] held = new Material[0];
		/// <summary>Hands out a copy, as the engine does, so a changed array must be set back.</summary>
		public Material[] materials { get { return (Material[])held.Clone(); } set { held = (Material[])value.Clone(); } }
	}

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		public readonly int width, height;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y) { return pixels[x + y * width]; }
		public void SetPixel(int x, int y, Color color) { pixels[x + y * width] = color; }
		public void Apply() { }
	}

	public class Camera : Behaviour
	{
		public bool hdr;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		/// <summary>Set by the host: the state that layer 0 is in.</summary>
		public AnimatorStateInfo currentState;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float value; return floats.TryGetValue(name, out value) ? value : 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return currentState; }
		/// <summary>CRC-32 of the name, read as a signed number.</summary>
		public static int StringToHash(string name) { return unchecked((int)Crc32.HashToUInt32(Encoding.UTF8.GetBytes(name))); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>The host sets it back to false when the clip has ended.</summary>
		public bool isPlaying;
		public void Play()
		{
			isPlaying = true;
			Debug.Log("play " + (clip ? clip.name : "nothing"));
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			Debug.Log("clip " + oneShot.name + " volume " + volumeScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { Debug.Log("particles " + name + " play"); }
	}

	public class GUISkin : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool Toggle(Rect position, bool value, string text)
		{
			Debug.Log("toggle " + position + " " + value);
			return value;
		}
	}
}
