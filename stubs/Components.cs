// Stand-in for the Unity engine: physics (no simulation), media and rendering components. Nothing
// is drawn or played; each keeps the state the scripts set and read.
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>A force in the body's own axes, kept as the velocity it gives a body of mass 1.</summary>
		public void AddRelativeForce (float x, float y, float z, ForceMode mode = ForceMode.Force) => velocity = velocity + transform.rotation * new Vector3 (x, y, z);
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider { }

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools[name] = value;
		public bool GetBool (string name) => bools.TryGetValue (name, out bool value) && value;
	}

	public class Animation : Behaviour {
		public bool Play () => true;
		public bool Play (string animation) => true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		public void Pause () => isPlaying = false;
	}

	public class Camera : Behaviour { }

	public class ParticleSystem : Component {
		public Color startColor;
	}

	public class Material : Object {
		public Color color;
	}

	public class Renderer : Component {
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object { }

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	/// <summary>The screen is blank: a texture read from it is black.</summary>
	public class Texture2D : Texture {
		readonly int width, height;
		public Texture2D (int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }

		public byte[] EncodeToPNG () {
			MemoryStream png = new MemoryStream ();
			PngBuilder.Create (width, height, false).Save (png);
			return png.ToArray ();
		}
	}

	/// <summary>The device camera, which shows nothing here.</summary>
	public class WebCamTexture : Texture {
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public static class Screen {
		public static int width => 720;
		public static int height => 1280;
	}
}
