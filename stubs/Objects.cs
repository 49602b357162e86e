// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and coroutines.
// Nothing is drawn; Host runs the frames. Written from the scripts' calls, not from Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		internal Object Clone () => (Object) MemberwiseClone ();

		/// <summary>Copies a GameObject with its children and components into the scene; Awake runs at once.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Host.Copy (original as GameObject ?? ((Component) original).gameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The object goes at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy (Object obj, float t = 0f) => Host.Destroy (obj, t);

		public static void DontDestroyOnLoad (Object target) => (target as GameObject ?? ((Component) target).gameObject).kept = true;

		public override string ToString () => name;
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; internal set; }

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public bool CompareTag (string value) => tag == value;

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found) return found;
			return default;
		}

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public T GetComponentInChildren<T> () {
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all[0] : default;
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T> () is T found) return found;
			return default;
		}

		/// <summary>
		/// Unlike Unity, which by default skips inactive objects, this stub also collects the
		/// components of inactive and destroyed children.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> list = new List<T> ();
			Collect (list);
			return list.ToArray ();
		}

		void Collect<T> (List<T> list) {
			foreach (Component c in components)
				if (c is T found) list.Add (found);
			foreach (Transform child in transform.children)
				child.gameObject.Collect (list);
		}

		/// <summary>The first active scene object with the tag, or null.</summary>
		public static GameObject FindGameObjectWithTag (string tag) => Host.scene.Find (g => g.tag == tag && g.activeInHierarchy);

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.scene.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag (string value) => gameObject.CompareTag (value);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public T GetComponentInParent<T> () => gameObject.GetComponentInParent<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now; Host resumes it later.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) => Host.StartCoroutine (this, routine);
	}

	/// <summary>Position and rotation are kept in world space; a parent only makes the hierarchy.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		/// <summary>
		/// In this stub it equals eulerAngles even under a rotated parent; Unity gives these angles
		/// relative to the parent.
		/// </summary>
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers);
		public void Rotate (float xAngle, float yAngle, float zAngle) => Rotate (new Vector3 (xAngle, yAngle, zAngle));
		public IEnumerator GetEnumerator () => children.ToArray ().GetEnumerator ();
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool endOfFrame;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
