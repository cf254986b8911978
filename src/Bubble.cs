/*
 * When an object with DiverController enters this trigger, raises its oxygen by plus, spawns
 * effect here and destroys this bubble.
 */
using UnityEngine;

/// <summary>
/// 取ると酸素が増える泡のスクリプト
/// </summary>
[RequireComponent(typeof(Collider))]
public class Bubble : MonoBehaviour {

	public int plus;
	public GameObject effect;
	
	void OnTriggerEnter (Collider target) {
		DiverController controll = target.GetComponent<DiverController>();
		if(controll!=null) {
			controll.oxygen+=plus;
			// Capped: 8 plus 5 under a max of 10 gives 10.
			if(controll.oxygen>controll.maxOxygen) {
				controll.oxygen=controll.maxOxygen;
			}
			Instantiate(effect, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
