/*
 * Destroys its object once living seconds have passed since Start, and GetPercent gives the
 * fraction of that time used so far.
 */
using UnityEngine;

public class TimeLimiter : MonoBehaviour {

	/// <summary>
	/// このエフェクトの生存期間。
	/// </summary>
	public float living;
	/// <summary>
	/// 開始時間。
	/// </summary>
	private float last;

	void Start () {
		last=Time.time;
	}

	void Update () {
		if(Time.time-last>living) {
			Destroy(gameObject);
		}
	}
	
	public float GetPercent() {
		// 1.5 s into a 3 s life gives 0.5.
		return (Time.time-last)/ living;
	}
}
