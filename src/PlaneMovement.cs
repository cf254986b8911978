using UnityEngine;

/// <summary>
/// 法線ベクトルの投影面を作成し、対象を投影面状に座標を連動させるTransformコンポーネント.
/// </summary>
public class PlaneMovement : MonoBehaviour {

	/// <summary>
	/// ターゲット. カメラなど追隨先.
	/// </summary>
	public Transform target;
	/// <summary>
	/// 法線ベクトルの投影面と垂直に交わる軸
	/// </summary>
	public Vector3 axis;

	void LateUpdate () {
		// 追隨対象の方向を求める
		Vector3 diff = target.position - transform.position;
		// 軸ベクトルと追隨先のベクトルの内積を求める
		float t = Vector3.Dot(axis.normalized, diff);
		//内積をターゲットから引いて対象を投影面状に座標を連動させる
		transform.position = target.position - axis.normalized*t;
	}
}
