/*
 * At start, moves the line's second point to where a ray along this object's forward direction
 * first hits a collider.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
/// <summary>
/// 線形レンダラーをクランプする。レーザーはこれで実装しました。
/// </summary>
public class LineClamp : MonoBehaviour {

	void Start () {
		LineRenderer render = GetComponent <LineRenderer> ();
		RaycastHit hit;
		// With no hit, the point keeps the value it already had.
		if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit)) {
			if(render.useWorldSpace) {
				// ワールド座標に変換する
				render.SetPosition(1, hit.point);
			}else {
				// ローカル座標に変換する
				render.SetPosition(1, render.worldToLocalMatrix * (hit.point - transform.position));
			}
		}
	}
}
