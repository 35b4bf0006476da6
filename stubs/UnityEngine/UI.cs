// Stand-in for the Unity engine, not the engine itself: the UI components the scripts use.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		string shown = string.Empty;

		public string text = string.Empty;

		/// <summary>Prints the text once a frame has changed it, new lines as \n.</summary>
		internal override void Tick () {
			if (shown != text) {
				shown = text;
				Engine.Show (gameObject.name, "\"" + text.Replace ("\n", "\\n") + "\"");
			}
		}
	}

	public class Image : Behaviour {
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Scrollbar : Behaviour {
		public float size;
		public float value;
	}

	public class Button : Behaviour {
		bool on = true;

		public bool interactable {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					Engine.Show (gameObject.name, value ? "interactable" : "not interactable");
				}
			}
		}
	}
}
