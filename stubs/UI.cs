// Stand-in for Unity's UI (UnityEngine.UI): nothing is drawn; each keeps what the scripts set.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class RawImage : Behaviour {
		public Texture texture;
	}

	/// <summary>A click on a button that isn't interactable does nothing; the host checks it.</summary>
	public class Button : Behaviour {
		public bool interactable = true;
	}
}
