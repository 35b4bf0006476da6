// Stand-in for the Unity engine, not the engine itself: objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Takes the object out at the end of the frame; null or a destroyed object does nothing.</summary>
		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				go.destroyed = true;
			}
		}

		public static T Instantiate<T> (T original) where T : Object {
			return (T) (Object) (original as GameObject).Clone ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		internal virtual Component Copy (GameObject to) {
			Component c = (Component) MemberwiseClone ();
			c.gameObject = to;
			return c;
		}

		/// <summary>Called at the end of each frame, after the scripts.</summary>
		internal virtual void Tick () {
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>0 before Awake, 1 before Start, 2 once started.</summary>
		internal int stage;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		public void StopCoroutine (IEnumerator routine) {
			Engine.StopCoroutine (routine);
		}

		public void Invoke (string methodName, float time) {
			Engine.Invoke (this, methodName, time);
		}

		public bool IsInvoking (string methodName) {
			return Engine.IsInvoking (this, methodName);
		}

		internal override Component Copy (GameObject to) {
			MonoBehaviour c = (MonoBehaviour) base.Copy (to);
			c.stage = 0;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent;
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform {
			get { return GetComponent<Transform> (); }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (active != value) {
				active = value;
				Engine.Show (name, value ? "shown" : "hidden");
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T) AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component) Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T) GetComponent (typeof (T));
		}

		public Component GetComponent (Type type) {
			return components.Find (c => type.IsInstanceOfType (c));
		}

		public T[] GetComponents<T> () where T : Component {
			return components.FindAll (c => c is T).ConvertAll (c => (T) c).ToArray ();
		}

		/// <summary>A copy with copies of every component, added to the scene.</summary>
		internal GameObject Clone () {
			GameObject copy = new GameObject (name + "(Clone)");
			copy.active = active;
			copy.components.Clear ();
			foreach (Component c in components) {
				copy.components.Add (c.Copy (copy));
			}
			Engine.Show (copy.name, "made");
			return copy;
		}
	}

	/// <summary>Waits that many seconds of scaled time in a coroutine.</summary>
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
