/*
 * When a collider carrying a DiverController enters this trigger, adds one to that diver's correct
 * count and destroys this object.
 */
using UnityEngine;

/// <summary>
/// 取ると取得数が増えるごみのスクリプト
/// </summary>
[RequireComponent(typeof(Collider))]
public class Gold : MonoBehaviour {

	void OnTriggerEnter (Collider target) {
		DiverController controll = target.GetComponent<DiverController>();
		if(controll!=null) {
			controll.correct++;
			// Destroy only queues the object; the host removes it at the end of the frame.
			Destroy(gameObject);
		}
	}
}
