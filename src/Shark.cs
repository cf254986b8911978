using UnityEngine;

/// <summary>
/// 触れると酸素が減る敵のスクリプト
/// </summary>
[RequireComponent(typeof(Collider))]
public class Shark : MonoBehaviour {

	public int minus;

	void OnTriggerEnter (Collider target) {
		DiverController controll = target.GetComponent<DiverController>();
		if(controll!=null) {
			// The diver's own Update sends it up once its oxygen is gone; the shark stays.
			controll.oxygen-=minus;
		}
	}
}
