// A plain stand-in for the Unity engine (4.x), not the engine: time, input, animation, drawing,
// levels, preferences and network. There is no renderer: what is drawn is recorded.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None=0, Space=32 }

	public static class Input {
		public static float GetAxis(string axisName) {
			float value;
			Host.axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKey(KeyCode key) {
			return Host.keys.Contains(key);
		}
	}

	public class AnimationClip : Object {
		public float length;
	}

	/// <summary>
	/// Plays no frames: it only knows which clip is playing.
	/// </summary>
	public class Animation : Behaviour {
		string playing;

		public bool Play(string animation) {
			playing=animation;
			return true;
		}

		public void CrossFade(string animation) {
			playing=animation;
		}

		public bool IsPlaying(string name) {
			return playing==name;
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe(float time, float value) {
			this.time=time;
			this.value=value;
		}
	}

	/// <summary>
	/// Runs straight between its keys, and holds the first and last value outside them.
	/// </summary>
	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys=keys;
		}

		public float Evaluate(float time) {
			Keyframe last=keys[keys.Length-1];
			for(int i=0; i<keys.Length; i++) {
				if(time<=keys[i].time) {
					Keyframe a=i==0 ? keys[i] : keys[i-1], b=keys[i];
					return a.time==b.time ? b.value : a.value+(b.value-a.value)*(time-a.time)/(b.time-a.time);
				}
			}
			return last.value;
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Color color=Color.white;
	}

	/// <summary>
	/// Keeps its positions in place of drawing a line.
	/// </summary>
	public class LineRenderer : Component {
		public bool useWorldSpace=true;
		public Material material=new Material();
		public Vector3[] positions=new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index]=position;
		}

		public Matrix4x4 worldToLocalMatrix {
			get {
				System.Numerics.Matrix4x4 world=System.Numerics.Matrix4x4.CreateScale(transform.localScale.ToNumerics())*System.Numerics.Matrix4x4.CreateFromQuaternion(transform.rotation.value)*System.Numerics.Matrix4x4.CreateTranslation(transform.position.ToNumerics());
				Matrix4x4 m=new Matrix4x4();
				System.Numerics.Matrix4x4.Invert(world, out m.value);
				return m;
			}
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	/// <summary>
	/// Records each texture drawn this frame, with the colour and depth it was drawn at.
	/// </summary>
	public static class GUI {
		public static Color color=Color.white;
		public static int depth;
		public static readonly List<(Rect position, Texture image, Color color, int depth)> drawn=new List<(Rect, Texture, Color, int)>();

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add((position, image, color, depth));
		}
	}

	/// <summary>
	/// Records each wire box drawn, with its colour.
	/// </summary>
	public static class Gizmos {
		public static Color color=Color.white;
		public static readonly List<(Vector3 center, Vector3 size, Color color)> drawn=new List<(Vector3, Vector3, Color)>();

		public static void DrawWireCube(Vector3 center, Vector3 size) {
			drawn.Add((center, size, color));
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// From LoadLevel until the old level's objects are gone.
		/// </summary>
		public static bool isLoadingLevel {
			get { return Host.loading!=null; }
		}

		/// <summary>
		/// The level is loaded at the end of the frame, by the builder that the host gave.
		/// </summary>
		public static void LoadLevel(string name) {
			Host.loading=name;
		}
	}

	/// <summary>
	/// Int and float values by key; Save writes them to a file that the next start reads back.
	/// </summary>
	public static class PlayerPrefs {
		const string path="PlayerPrefs.txt";
		internal static readonly Dictionary<string, object> values=Read();

		static Dictionary<string, object> Read() {
			Dictionary<string, object> read=new Dictionary<string, object>();
			foreach(string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
				string[] p=line.Split('\t');
				read[p[0]]=p[1]=="int" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
			}
			return read;
		}

		public static float GetFloat(string key) {
			object value;
			return values.TryGetValue(key, out value)&&value is float ? (float)value : 0f;
		}

		public static int GetInt(string key) {
			object value;
			return values.TryGetValue(key, out value)&&value is int ? (int)value : 0;
		}

		public static void SetFloat(string key, float value) {
			values[key]=value;
		}

		public static void SetInt(string key, int value) {
			values[key]=value;
		}

		public static void Save() {
			File.WriteAllLines(path, values.Select(p => p.Key+"\t"+(p.Value is int ? "int" : "float")+"\t"+string.Format(CultureInfo.InvariantCulture, "{0}", p.Value)));
		}
	}

	/// <summary>
	/// No server is run: this peer is the only one.
	/// </summary>
	public static class Network {
		public static bool isServer { get; internal set; }

		/// <summary>
		/// Only marks this peer as the server.
		/// </summary>
		public static void InitializeServer(int connections, int listenPort, bool useNat) {
			isServer=true;
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			return Object.Instantiate(prefab, position, rotation);
		}
	}

	/// <summary>
	/// Every object here belongs to this peer.
	/// </summary>
	public class NetworkView : Behaviour {
		public bool isMine {
			get { return true; }
		}
	}
}
