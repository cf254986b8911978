using UnityEngine;

/// <summary>
/// 指定された軸に従って方向を向くようになるコンポーネント。
/// </summary>
public class LinearRotation : MonoBehaviour {
	/// <summary>
	/// 狙うターゲット。
	/// </summary>
	public Transform target;
	/// <summary>
	/// 向く方向を固定する軸
	/// </summary>
	public Vector3 axis;
	
	void LateUpdate () {
		// 軸の向く方向を軸の数に合わせて平面上投影する
		Vector3 diff = target.position - transform.position;
		// Drops the axis component so the object turns only about that axis.
		diff -= axis.normalized * Vector3.Dot(axis.normalized, diff);
		transform.LookAt(transform.position + diff);
	}
}
