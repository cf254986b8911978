/*
 * Each physics step sets the line material's alpha to curve, evaluated at the seconds since Start.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
/// <summary>
/// 線形レンダラーをフェードアウトさせます。
/// </summary>
public class LineFade : MonoBehaviour {

	private float last;
	private LineRenderer render;
	public AnimationCurve curve;

	void Start () {
		render = GetComponent <LineRenderer> ();
		last = Time.time;
	}
	
	void FixedUpdate () {
		Color c = render.material.color;
		// At 0.5 s after Start, alpha is curve's value at 0.5.
		c.a = curve.Evaluate (Time.time - last);
		render.material.color = c;
	}
}
