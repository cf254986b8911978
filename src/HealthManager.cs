/*
 * Stores health clamped to 0..maxHealth and, on each set, sends OnHealthChanged and then Die to
 * the components on this object.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {

	private int _health;
	public int maxHealth;

	public bool isLive {
		get {
			return 0 < _health;
		}
		private set {
			_health = value ? maxHealth : 0;
		}
	}

	public int health {
		get {
			return _health;
		}
		set {
			_health = Mathf.Clamp(value, 0, maxHealth);
			SendMessage("OnHealthChanged", _health, SendMessageOptions.DontRequireReceiver);
			// Die is sent on every set that ends at 0.
			if(!isLive) {
				SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
