// A plain stand-in for the Unity engine (4.x), not the engine: the host's controls, which play the
// part of the engine's player loop and of the editor's scenes for the scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Host {
		internal static readonly List<GameObject> objects=new List<GameObject>();
		internal static readonly List<Coroutine> coroutines=new List<Coroutine>();
		internal static readonly List<GameObject> destroying=new List<GameObject>();
		internal static string loading;
		/// <summary>
		/// The builder of each level by name, as the editor's scenes would hold them.
		/// </summary>
		public static readonly Dictionary<string, Action> levels=new Dictionary<string, Action>();
		/// <summary>
		/// The input axes and held keys that Input reports.
		/// </summary>
		public static readonly Dictionary<string, float> axes=new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys=new HashSet<KeyCode>();

		/// <summary>
		/// An object outside the world, as a prefab: no messages, not found, no contacts.
		/// </summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		/// <summary>
		/// Empties the world and sets the clock, input, drawings, network and preferences back.
		/// </summary>
		public static void Reset() {
			objects.Clear();
			coroutines.Clear();
			destroying.Clear();
			loading=null;
			levels.Clear();
			axes.Clear();
			keys.Clear();
			Time.time=Time.fixedTime=Time.fixedDeltaTime=0f;
			Time.frameCount=0;
			Physics.contacts.Clear();
			GUI.drawn.Clear();
			GUI.color=Gizmos.color=Color.white;
			GUI.depth=0;
			Gizmos.drawn.Clear();
			Network.isServer=false;
			Application.loadedLevelName=null;
			PlayerPrefs.values.Clear();
		}

		/// <summary>
		/// Runs one frame of the given length.
		/// </summary>
		public static void Frame(float seconds) {
			Time.frameCount++;
			Time.time+=seconds;
			Time.fixedTime+=seconds;
			Time.fixedDeltaTime=seconds;
			GUI.drawn.Clear();
			foreach(MonoBehaviour b in Components(typeof(MonoBehaviour)).ToArray()) {
				if(b.enabled&&!b.started) {
					b.started=true;
					b.Receive("Start", null);
				}
			}
			Broadcast("FixedUpdate");
			Physics.Step(seconds);
			Broadcast("Update");
			Resume(false);
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			Resume(true);
			while(destroying.Count>0) {
				Remove(destroying[0]);
				destroying.RemoveAt(0);
			}
			if(loading!=null) {
				Load();
			}
		}

		internal static IEnumerable<Component> Components(Type type) {
			return objects.SelectMany(go => go.components).Where(type.IsInstanceOfType);
		}

		static void Broadcast(string methodName) {
			foreach(MonoBehaviour b in Components(typeof(MonoBehaviour)).ToArray()) {
				if(b.enabled&&b.started&&b.gameObject.live) {
					b.Receive(methodName, null);
				}
			}
		}

		static void Resume(bool endOfFrame) {
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.Ready(endOfFrame)) {
					c.Step();
				}
			}
		}

		static void Remove(GameObject go) {
			if(go.live) {
				go.Send("OnDestroy", null);
				go.live=false;
				objects.Remove(go);
			}
		}

		/// <summary>
		/// Destroys what was not kept, builds the level, then sends OnLevelWasLoaded to every object.
		/// </summary>
		static void Load() {
			string name=loading;
			foreach(GameObject go in objects.ToArray()) {
				if(!go.kept) {
					Remove(go);
				}
			}
			loading=null;
			levels[name]();
			Application.loadedLevelName=name;
			foreach(GameObject go in objects.ToArray()) {
				go.Send("OnLevelWasLoaded", null);
			}
		}
	}
}
