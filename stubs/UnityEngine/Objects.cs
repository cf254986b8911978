// A plain stand-in for the Unity engine (4.x), not the engine: objects, components, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// Adds the component of this type, where the object lacks one, before the marked component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type=type;
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Copies the original's whole object, each component with its fields; references within
		/// it lead to the copy. The copy joins the world, and the copy of original is returned.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source=original as GameObject ?? ((Component)original).gameObject;
			GameObject copy=new GameObject(source.name+"(Clone)", false);
			copy.layer=source.layer;
			copy.tag=source.tag;
			Dictionary<Object, Object> copies=new Dictionary<Object, Object>();
			copies[source]=copy;
			copies[source.transform]=copy.transform;
			foreach(Component c in source.components.Skip(1)) {
				copies[c]=copy.Add(c.GetType());
			}
			foreach(Component c in source.components) {
				for(Type t=c.GetType(); t!=typeof(Component); t=t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)) {
						object v=f.GetValue(c);
						f.SetValue(copies[c], v is Object && copies.ContainsKey((Object)v) ? copies[(Object)v] : v);
					}
				}
			}
			copy.transform.position=position;
			copy.transform.rotation=rotation;
			copy.Join();
			return copies[original];
		}

		/// <summary>
		/// The object goes at the end of the frame, with OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.destroying.Add((GameObject)obj);
		}

		/// <summary>
		/// The first component of the type in the world, in the order of creation.
		/// </summary>
		public static Object FindObjectOfType(Type type) {
			return Host.Components(type).FirstOrDefault();
		}

		/// <summary>
		/// An array of the type itself, so that it can be cast to T[].
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			Component[] found=Host.Components(type).ToArray();
			Object[] result=(Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}

		/// <summary>
		/// The object is kept through level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept=true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components=new List<Component>();
		/// <summary>
		/// In the world, and not destroyed: only such objects get messages and contacts.
		/// </summary>
		internal bool live;
		internal bool kept;
		public int layer;
		public string tag="Untagged";

		/// <summary>
		/// A new object joins the world.
		/// </summary>
		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool live) {
			this.name=name;
			Add(typeof(Transform));
			if(live) {
				Join();
			}
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		/// <summary>
		/// Adds the required components first; Awake is sent at once.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(GetComponent(r.type)==null) {
					AddComponent(r.type);
				}
			}
			Component c=Add(type);
			if(live) {
				c.Receive("Awake", null);
			}
			return c;
		}

		internal Component Add(Type type) {
			Component c=(Component)Activator.CreateInstance(type, true);
			c.gameObject=this;
			components.Add(c);
			return c;
		}

		internal void Join() {
			live=true;
			Host.objects.Add(this);
			foreach(Component c in components.ToArray()) {
				c.Receive("Awake", null);
			}
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// The stand-in has no hierarchy: the object's own components of the type.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name on every component, with value where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value=null, SendMessageOptions options=SendMessageOptions.RequireReceiver) {
			if(!Send(methodName, value)&&options==SendMessageOptions.RequireReceiver) {
				throw new MissingMethodException("SendMessage "+methodName+" has no receiver!");
			}
		}

		internal bool Send(string methodName, object value) {
			bool received=false;
			foreach(Component c in components.ToArray()) {
				received|=live&&c.Receive(methodName, value);
			}
			return received;
		}
	}

	public class Component : Object {
		static readonly Dictionary<(Type, string), MethodInfo> methods=new Dictionary<(Type, string), MethodInfo>();

		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag=value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value=null, SendMessageOptions options=SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage(methodName, value, options);
		}

		/// <summary>
		/// Calls this component's method of that name, private ones too; false where there is none.
		/// </summary>
		internal bool Receive(string methodName, object value) {
			Type type=GetType();
			MethodInfo m;
			if(!methods.TryGetValue((type, methodName), out m)) {
				for(Type t=type; m==null&&t!=null; t=t.BaseType) {
					m=t.GetMethod(methodName, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
				}
				methods[(type, methodName)]=m;
			}
			if(m==null) {
				return false;
			}
			object[] args=m.GetParameters().Length==1 ? new object[] { value } : null;
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	/// <summary>
	/// The stand-in has no hierarchy: local values are the world values.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation=Quaternion.identity;
		public Vector3 localScale=new Vector3(1f, 1f, 1f);

		public Vector3 localPosition {
			get { return position; }
			set { position=value; }
		}

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation=value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation=Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles {
			get { return eulerAngles; }
			set { eulerAngles=value; }
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation*direction;
		}

		/// <summary>
		/// Points forward at the point with the world's up kept up; no turn where the point is here.
		/// </summary>
		public void LookAt(Vector3 worldPosition) {
			Vector3 d=(worldPosition-position).normalized;
			if(d.magnitude>0f) {
				rotation=Quaternion.Euler((float)Math.Asin(-d.y)*Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z)*Mathf.Rad2Deg, 0f);
			}
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A disabled behaviour gets no Start, Update, FixedUpdate, LateUpdate or OnGUI.
		/// </summary>
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the routine to its first yield at once.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			return new Coroutine(this, routine);
		}
	}

	public class YieldInstruction {
	}

	/// <summary>
	/// Waits until Time.time has gone the seconds further.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds=seconds;
		}
	}

	/// <summary>
	/// Waits until the end of this frame, after OnGUI.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>
	/// A running routine; yielded, it holds its caller until it has finished.
	/// </summary>
	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object wait;
		int frame;
		float since;
		bool done;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner=owner;
			this.routine=routine;
			Host.coroutines.Add(this);
			Step();
		}

		/// <summary>
		/// Whether it goes on now: a destroyed owner's routine stops; null waits a frame.
		/// </summary>
		internal bool Ready(bool endOfFrame) {
			if(!owner.gameObject.live) {
				return true;
			}
			if(wait is WaitForEndOfFrame) {
				return endOfFrame;
			}
			WaitForSeconds seconds=wait as WaitForSeconds;
			return !endOfFrame&&!(wait is Coroutine)&&frame<Time.frameCount&&(seconds==null||Time.time-since>=seconds.seconds);
		}

		internal void Step() {
			if(done) {
				return;
			}
			if(owner.gameObject.live&&routine.MoveNext()) {
				wait=routine.Current;
				frame=Time.frameCount;
				since=Time.time;
				Coroutine inner=wait as Coroutine;
				if(inner!=null&&inner.done) {
					Step();
				}else if(inner!=null) {
					inner.waiter=this;
				}
				return;
			}
			done=true;
			Host.coroutines.Remove(this);
			if(waiter!=null) {
				waiter.Step();
			}
		}
	}
}
