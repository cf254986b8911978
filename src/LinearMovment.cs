using UnityEngine;

public class LinearMovment : MonoBehaviour {

	/// <summary>
	/// 追隨し対象のトランスフォーム。
	/// </summary>
	public Transform target;
	/// <summary>
	/// 投影する法線ベクトルの軸方向 
	/// </summary>
	public Vector3 axis;
	/// <summary>
	/// 投影する直線上に座標を追隨させます。
	/// </summary>
	/// <value>
	/// The before.
	/// </value>
	private Vector3 before;
	
	void Start () {
		before=target.position;
	}
	
	//追隨し対象を経由する光線を作成し、
	void LateUpdate () {
		// Only the target's movement along the axis is applied.
		Vector3 diff = axis.normalized * Vector3.Dot(axis.normalized, target.position - before);
		// The check skips NaN results, as a zero axis would produce.
		if(float.MinValue<diff.magnitude && diff.magnitude < float.MaxValue) {
			transform.position+=diff;
		}
		// The new baseline is the target's position, so only its next movement is applied.
		before=target.position;
	}
}
