// A plain stand-in for the Unity engine (4.x), not the engine: a small physics of boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum RigidbodyConstraints { None=0, FreezeRotation=112 }

	/// <summary>
	/// Moves by its velocity each physics step; its mass is 1.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity=true;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Adds the force times the step to the velocity.
		/// </summary>
		public void AddForce(Vector3 force) {
			velocity+=force*Time.fixedDeltaTime;
		}
	}

	/// <summary>
	/// Every collider is the box of its transform's position and scale.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;

		internal Vector3 extents {
			get {
				Vector3 s=transform.localScale;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))/2f;
			}
		}
	}

	public class CapsuleCollider : Collider {
	}

	public class Collision {
		/// <summary>
		/// The other side's collider.
		/// </summary>
		public Collider collider;
	}

	public class ControllerColliderHit {
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class LayerMask {
		static readonly string[] builtIn={ "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(builtIn, layerName);
		}
	}

	public static class Physics {
		public static Vector3 gravity=new Vector3(0f, -9.81f, 0f);
		/// <summary>
		/// The touching pairs of the last step, each with whether it is a trigger contact.
		/// </summary>
		internal static Dictionary<(Collider, Collider), bool> contacts=new Dictionary<(Collider, Collider), bool>();

		static List<Collider> Colliders() {
			return Host.Components(typeof(Collider)).Cast<Collider>().ToList();
		}

		/// <summary>
		/// The nearest box that the ray enters, not one that holds its origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo=new RaycastHit();
			float nearest=float.PositiveInfinity;
			foreach(Collider c in Colliders()) {
				float enter=float.NegativeInfinity, leave=float.PositiveInfinity;
				for(int i=0; i<3; i++) {
					float low=c.transform.position[i]-c.extents[i], high=c.transform.position[i]+c.extents[i];
					if(direction[i]==0f) {
						leave=origin[i]<low||origin[i]>high ? float.NegativeInfinity : leave;
					}else {
						float t1=(low-origin[i])/direction[i], t2=(high-origin[i])/direction[i];
						enter=Math.Max(enter, Math.Min(t1, t2));
						leave=Math.Min(leave, Math.Max(t1, t2));
					}
				}
				if(0f<enter&&enter<=leave&&enter<nearest) {
					nearest=enter;
					hitInfo.point=origin+direction*enter;
				}
			}
			return nearest<float.PositiveInfinity;
		}

		/// <summary>
		/// Moves the rigidbodies, then sends Enter, Stay and Exit for the pairs that touch, where at
		/// least one side has a rigidbody. There is no push-back.
		/// </summary>
		internal static void Step(float seconds) {
			foreach(Rigidbody r in Host.Components(typeof(Rigidbody)).ToArray()) {
				if(r.useGravity) {
					r.velocity+=gravity*seconds;
				}
				r.transform.position+=r.velocity*seconds;
			}
			List<Collider> all=Colliders();
			Dictionary<(Collider, Collider), bool> now=new Dictionary<(Collider, Collider), bool>();
			for(int i=0; i<all.Count; i++) {
				for(int j=i+1; j<all.Count; j++) {
					Collider a=all[i], b=all[j];
					bool trigger;
					if(a.gameObject!=b.gameObject&&(a.rigidbody!=null||b.rigidbody!=null)&&Overlap(a, b)) {
						now[(a, b)]=contacts.TryGetValue((a, b), out trigger) ? trigger : a.isTrigger||b.isTrigger;
					}
				}
			}
			foreach(KeyValuePair<(Collider, Collider), bool> p in now) {
				Contact(p.Key.Item1, p.Key.Item2, p.Value, contacts.ContainsKey(p.Key) ? "Stay" : "Enter");
			}
			foreach(KeyValuePair<(Collider, Collider), bool> p in contacts) {
				if(!now.ContainsKey(p.Key)&&p.Key.Item1.gameObject.live&&p.Key.Item2.gameObject.live) {
					Contact(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
				}
			}
			contacts=now;
		}

		static bool Overlap(Collider a, Collider b) {
			for(int i=0; i<3; i++) {
				if(Math.Abs(a.transform.position[i]-b.transform.position[i])>=a.extents[i]+b.extents[i]) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Tells both sides, each with the other's collider.
		/// </summary>
		static void Contact(Collider a, Collider b, bool trigger, string phase) {
			if(trigger) {
				a.gameObject.Send("OnTrigger"+phase, b);
				b.gameObject.Send("OnTrigger"+phase, a);
			}else {
				a.gameObject.Send("OnCollision"+phase, new Collision { collider=b });
				b.gameObject.Send("OnCollision"+phase, new Collision { collider=a });
			}
		}
	}
}
