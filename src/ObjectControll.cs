/*
 * Animates position, Euler rotation or local scale toward a command's target over its time, using
 * three independent channels. Move, Spin and Zoom each start a coroutine. The coroutine waits
 * while its channel's flag is set, then sets the flag, sends a start message, interpolates each
 * frame, snaps to the exact target, clears the flag and sends a finished message. Commands on one
 * channel therefore run one after another, while the three channels can run at the same time.
 */
using UnityEngine;
using System.Collections;

public class ObjectControll : MonoBehaviour {

	public bool moveProcessing {
		get;
		private set;
	}
	
	public bool spinProcessing {
		get;
		private set;
	}
	
	public bool zoomProcessing {
		get;
		private set;
	}

	public void Move(ControllCommand position) {
		StartCoroutine(MoveRoutine(position));
	}
	
	public void Spin(ControllCommand spin) {
		StartCoroutine(SpinRoutine(spin));
	}
	
	public void Zoom(ControllCommand zoom) {
		StartCoroutine(ZoomRoutine(zoom));
	}
	
	public IEnumerator MoveRoutine(ControllCommand position) {
		//移動命令が発行中だったら
		while(moveProcessing) {
			yield return null;
		}
		//移動フラグを立てる。
		moveProcessing=true;
		//移動開始時に読んでほしいメソッド
		SendMessage("OnMove", position, SendMessageOptions.DontRequireReceiver);
		float start=Time.time;
		Vector3 initialPosition=transform.position;
		do {
			// Near the end the fraction goes past 1, and Lerp clamps it. For example, with time 2,
			// the object is halfway after 1 second.
			transform.position=Vector3.Lerp(initialPosition, position.vector, (Time.time-start)/position.time);
			yield return null;
		}while(Time.time-start <= position.time);
		// The snap removes what is left after the last frame, which may stop short of the target.
		transform.position=position.vector;
		moveProcessing=false;
		//移動し終わった時に読んでほしいメソッド
		SendMessage("OnMoved", position, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator SpinRoutine(ControllCommand spin) {
		//移動命令が発行中だったら
		while(spinProcessing) {
			yield return null;
		}
		//移動フラグを立てる。
		spinProcessing=true;
		//移動開始時に読んでほしいメソッド
		SendMessage("OnSpin", spin, SendMessageOptions.DontRequireReceiver);
		float start=Time.time;
		Vector3 initialEuler=transform.eulerAngles;
		do {
			// Lerping Euler angles one component at a time does not take the shortest turn: going
			// from 350 to 10 degrees, the y angle sweeps back through 180.
			transform.eulerAngles=Vector3.Lerp(initialEuler, spin.vector, (Time.time-start)/spin.time);
			yield return null;
		}while(Time.time-start <= spin.time);
		transform.eulerAngles=spin.vector;
		spinProcessing=false;
		//移動し終わった時に読んでほしいメソッド
		SendMessage("OnSpined", spin, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator ZoomRoutine(ControllCommand zoom) {
		//移動命令が発行中だったら
		while(zoomProcessing) {
			yield return null;
		}
		//移動フラグを立てる。
		zoomProcessing=true;
		//移動開始時に読んでほしいメソッド
		SendMessage("OnZoom", zoom, SendMessageOptions.DontRequireReceiver);
		float start=Time.time;
		Vector3 initialZoom=transform.localScale;
		do {
			// Uses the same wait for an earlier command and end snap as the move and spin routines.
			transform.localScale=Vector3.Lerp(initialZoom, zoom.vector, (Time.time-start)/zoom.time);
			yield return null;
		}while(Time.time-start <= zoom.time);
		transform.localScale=zoom.vector;
		zoomProcessing=false;
		//移動し終わった時に読んでほしいメソッド
		SendMessage("OnZoomed", zoom, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// 移動命令。
/// </summary>
public struct ControllCommand {
	
	public ControllCommand(Vector3 vector,float time) {
		this.vector=vector;
		this.time=time;
	}

	/// <summary>
	/// 移動位置。
	/// </summary>
	public Vector3 vector;
	
	/// <summary>
	/// 移動にかかる時間。
	/// </summary>
	public float time;
}
