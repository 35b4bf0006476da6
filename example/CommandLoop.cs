using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then takes one line at a time from stdin. A line is typed into the
/// input that is showing and Return is pressed; "/Target.member args" calls a method, or sets a field
/// or property, of the object named Target (or of one of its components) or of the script whose
/// class is Target. After each line the frames run until nothing waits.
/// </summary>
public static class CommandLoop {
	/// <summary>Simulated seconds a line may run at most.</summary>
	const float MaxSeconds = 60f;

	/// <param name="args">A RuntimePlatform to play as, e.g. Android; this machine's otherwise.</param>
	public static void Main (string[] args) {
		Start (args.Length > 0 ? (RuntimePlatform) Enum.Parse (typeof (RuntimePlatform), args [0]) : RuntimePlatform.LinuxPlayer);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Step (line);
		}
	}

	/// <summary>Builds the scene, plays as platform, and runs the first frames.</summary>
	public static void Start (RuntimePlatform platform) {
		SceneBuilder.Build ();
		Application.platform = platform;
		Engine.RunUntilIdle (MaxSeconds);
	}

	public static void Step (string line) {
		if (line.StartsWith ("/")) {
			Command (line.Substring (1));
		} else {
			Text practiceInput = Engine.Find ("CanvasPracticeWantGesture").GetComponent<WantGesture> ().inText;
			Text input = practiceInput.gameObject.activeInHierarchy ? practiceInput : Engine.Find ("Manager").GetComponent<MutasdScript> ().InputText;
			input.text = line;
			Engine.PressKey (KeyCode.Return);
		}
		Engine.RunUntilIdle (MaxSeconds);
	}

	static void Command (string command) {
		string[] parts = command.Split (new [] { ' ' }, 2);
		string args = parts.Length > 1 ? parts [1] : string.Empty;
		int dot = parts [0].IndexOf ('.');
		string target = dot < 0 ? parts [0] : parts [0].Substring (0, dot);
		string member = parts [0].Substring (dot + 1);
		GameObject named = Engine.Find (target);
		IEnumerable<object> candidates = named != null
			? new object[] { named }.Concat (named.GetComponents<Component> ())
			: Engine.objects.SelectMany (go => go.GetComponents<Component> ()).Where (c => c.GetType ().Name == target);
		foreach (object o in candidates) {
			if (Apply (o, member, args)) {
				return;
			}
		}
		Console.Error.WriteLine ("Nothing answers to /" + command);
	}

	/// <summary>Calls the method, or sets the field or property, named member; false where o has none.</summary>
	static bool Apply (object o, string member, string args) {
		Type type = o.GetType ();
		foreach (MethodInfo method in type.GetMethods ()) {
			if (method.Name != member) {
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters ();
			string[] values = args.Split (new [] { ' ' }, Math.Max (parameters.Length, 1));
			if ((parameters.Length == 0) != (args.Length == 0) || values.Length < parameters.Length) {
				continue;
			}
			object[] converted = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				converted [i] = Convert (values [i], parameters [i].ParameterType);
			}
			try {
				method.Invoke (o, converted);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}
		FieldInfo field = type.GetField (member);
		PropertyInfo property = type.GetProperty (member);
		if (field != null) {
			field.SetValue (o, Convert (args, field.FieldType));
		} else if (property != null && property.CanWrite) {
			property.SetValue (o, Convert (args, property.PropertyType));
		}
		return field != null || property != null && property.CanWrite;
	}

	static object Convert (string value, Type type) {
		return type.IsEnum ? Enum.Parse (type, value) : System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}
}
