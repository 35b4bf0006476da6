// Stand-in for the Unity engine, not the engine itself: the art's clips are missing, so every clip
// asked for is a blank placeholder one second long.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationState {
		public string name;
		public float length = 1f;
		public float speed = 1f;
		internal float time;
		internal bool playing;
		internal bool seen;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		List<string> queue = new List<string> ();

		public AnimationState this [string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue (name, out s)) {
					s = states [name] = new AnimationState { name = name };
				}
				return s;
			}
		}

		public bool isPlaying {
			get { return queue.Count > 0 || Playing (); }
		}

		bool Playing () {
			foreach (AnimationState s in states.Values) {
				if (s.playing) {
					return true;
				}
			}
			return false;
		}

		/// <summary>Plays the clip and stops the others; one already playing goes on from where it is.</summary>
		public void Play (string name) {
			queue.Clear ();
			foreach (AnimationState s in states.Values) {
				s.playing &= s.name == name;
			}
			Blend (name);
		}

		public void CrossFade (string name) {
			Play (name);
		}

		/// <summary>Plays the clip beside the others.</summary>
		public void Blend (string name) {
			AnimationState s = this [name];
			if (!s.playing) {
				s.playing = true;
				s.time = 0f;
			}
		}

		public void PlayQueued (string name) {
			if (isPlaying) {
				queue.Add (name);
			} else {
				Blend (name);
			}
		}

		public void Stop () {
			queue.Clear ();
			foreach (AnimationState s in states.Values) {
				s.playing = false;
			}
		}

		/// <summary>Runs the clips for a frame, starts the next queued one, and prints each clip that starts.</summary>
		internal override void Tick () {
			foreach (AnimationState s in states.Values) {
				if (s.playing) {
					s.time += Time.deltaTime * s.speed;
					s.playing = s.time < s.length;
				}
			}
			if (queue.Count > 0 && !Playing ()) {
				Blend (queue [0]);
				this [queue [0]].seen = false;
				queue.RemoveAt (0);
			}
			foreach (AnimationState s in states.Values) {
				if (s.playing && !s.seen) {
					Engine.Show (gameObject.name, "plays " + s.name);
				}
				s.seen = s.playing;
			}
		}

		internal override Component Copy (GameObject to) {
			Animation c = (Animation) base.Copy (to);
			c.states = new Dictionary<string, AnimationState> ();
			c.queue = new List<string> ();
			return c;
		}
	}
}
