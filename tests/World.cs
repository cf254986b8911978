using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Each test starts from an empty world, and plays the host with frames of Program.frame.
/// </summary>
public abstract class World {

	protected World() {
		Host.Reset();
	}

	protected static void Frames(int count) {
		for(int i=0; i<count; i++) {
			Host.Frame(Program.frame);
		}
	}

	/// <summary>
	/// Runs frames until done holds, for a minute of game time at most.
	/// </summary>
	protected static void RunUntil(Func<bool> done) {
		float end=Time.time+60f;
		while(!done()&&Time.time<end) {
			Host.Frame(Program.frame);
		}
		Assert.True(done());
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected-actual).magnitude<1e-3f, expected+" != "+actual);
	}

	/// <summary>
	/// A body that touches what it overlaps: a rigidbody without gravity and a box.
	/// </summary>
	protected static GameObject Body(string name, Vector3 position) {
		GameObject body=new GameObject(name);
		body.AddComponent<Rigidbody>().useGravity=false;
		body.AddComponent<Collider>();
		body.transform.position=position;
		return body;
	}
}

/// <summary>
/// Records the messages that reach its object.
/// </summary>
public class Recorder : MonoBehaviour {
	public readonly List<string> got=new List<string>();

	void OnHealthChanged(int health) { got.Add("OnHealthChanged "+health); }
	void Die() { got.Add("Die"); }
	void OnMove() { got.Add("OnMove"); }
	void OnMoved() { got.Add("OnMoved"); }
	void OnSpin() { got.Add("OnSpin"); }
	void OnSpined() { got.Add("OnSpined"); }
	void OnZoom() { got.Add("OnZoom"); }
	void OnZoomed() { got.Add("OnZoomed"); }
	void UpdateOnServer() { got.Add("UpdateOnServer"); }
	void UpdateOnMine() { got.Add("UpdateOnMine"); }
	void OnMouseDownOnServer() { got.Add("OnMouseDownOnServer"); }
	void OnMouseDownOnMine() { got.Add("OnMouseDownOnMine"); }
	void OnTriggerEnterOnServer(Collider other) { got.Add("OnTriggerEnterOnServer "+other.gameObject.name); }
	void OnTriggerEnterOnMine(Collider other) { got.Add("OnTriggerEnterOnMine "+other.gameObject.name); }
}
