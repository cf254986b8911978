using UnityEngine;

/// <summary>
/// Veggyのスクリプトです。
/// </summary>
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class DiverController : MonoBehaviour {

	/// <summary>
	/// Veggyのステート。浮上、潜水、浮上中どれか。
	/// </summary>
	public State state;
	/// <summary>
	/// 溺れるまでの時間。
	/// </summary>
	public float maxOxygen;
	/// <summary>
	/// 溺れるまでの残り時間。
	/// </summary>
	public float oxygen;
	/// <summary>
	/// 取得した数。
	/// </summary>
	public int correct;
	/// <summary>
	/// 浮上中のアニメーション。
	/// </summary>
	public AnimationClip floatAnimation;
	/// <summary>
	/// 潜水中のアニメーション。
	/// </summary>
	public AnimationClip swimAnimation;
	/// <summary>
	/// 浮上のアニメーション。
	/// </summary>
	public AnimationClip returnAnimation;
	/// <summary>
	/// 最初のアニメーション。
	/// </summary>
	public AnimationClip resetAnimation;
	/// <summary>
	/// 酸素切れを検知するためのクロックタイム。
	/// </summary>
	private float before;
	/// <summary>
	/// x軸方向の視野角の最小値。
	/// </summary>
	public float minAngle;
	/// <summary>
	/// x軸方向の視野角の最大値。
	/// </summary>
	public float maxAngle;
	/// <summary>
	/// 最大値。
	/// </summary>
	public float maxSpeed=10f;
	/// <summary>
	/// 加速度。
	/// </summary>
	public float accell=5f;
	/// <summary>
	/// 浮上時の加速度。
	/// </summary>
	public float returnAccell;
	/// <summary>
	/// 直進するためのキー。
	/// </summary>
	public KeyCode forward=KeyCode.Space;
	/// <summary>
	/// 回転の摩擦。
	/// </summary>
	public float registance=0.5f;
	/// <summary>
	/// 感受性。
	/// </summary>
	public static float sensiblity=1f;
	/// <summary>
	/// 減少する時間。
	/// </summary>
	public int clock=5;
	/// <summary>
	/// X軸の入力。
	/// </summary>
	private float angleX;
	/// <summary>
	/// Y軸の入力。
	/// </summary>
	private float angleY;
	
	void Start () {
		// Gravity is turned off; all movement comes from forces added in FixedUpdate.
		rigidbody.useGravity=false;
		collider.isTrigger=false;
		rigidbody.constraints=RigidbodyConstraints.FreezeRotation;
		before=Time.time;
		state=State.Floating;
		animation.CrossFade(floatAnimation.name);
	}
	
	void Update () {
		switch(state) {
		case State.Floating:
			break;
		case State.Diving:
			// One unit of oxygen is lost every clock seconds while diving.
			if(Time.time-before>clock) {
				oxygen--;
				before=Time.time;
			}
			// At zero oxygen the diver rises on its own and takes no input until it touches the
			// water layer again.
			if(oxygen<=0) {
				state=State.Returning;
				animation.CrossFade(returnAnimation.name);
			}
			break;
		case State.Returning:
			break;
		}
	}

	void FixedUpdate () {
		switch(state) {
		case State.Floating:
		case State.Diving:
			// The pitch is held between minAngle and maxAngle, and the yaw builds up without
			// limit.
			angleX=Mathf.Clamp(angleX-Input.GetAxis("Vertical")*sensiblity, minAngle, maxAngle);
			angleY+=Input.GetAxis("Horizontal")*sensiblity;
			transform.localEulerAngles=new Vector3(angleX, angleY, 0f);
			if(Input.GetKey(forward)) {
				// The diver's up axis is its forward thrust.
				rigidbody.AddForce(transform.TransformDirection(Vector3.up)*accell);
			}
			// Drag against the velocity; the absolute value keeps a negative registance from
			// speeding it up.
			rigidbody.AddForce(rigidbody.velocity * -Mathf.Abs(registance));
			break;
		case State.Returning:
			rigidbody.AddForce(Vector3.up*returnAccell);
			// Points up along the velocity.
			transform.rotation=Quaternion.FromToRotation(Vector3.up, rigidbody.velocity);
			break;
		}
		// The speed is capped at maxSpeed.
		rigidbody.velocity = rigidbody.velocity.normalized*
			Mathf.Clamp(rigidbody.velocity.magnitude, 0f, maxSpeed);
	}

	void OnCollisionEnter(Collision collision){
		//潜行状態を解除する。
		if(collision.collider.gameObject.layer==LayerMask.NameToLayer("Water")) {
			state=State.Floating;
			oxygen=maxOxygen;
			animation.CrossFade(resetAnimation.name);
			// The second CrossFade replaces the first, so the float animation is what ends up
			// playing.
			animation.CrossFade(floatAnimation.name);
		}
	}

	void OnCollisionExit(Collision collision){
		//潜行状態になる。
		if(collision.collider.gameObject.layer==LayerMask.NameToLayer("Water")) {
			state=State.Diving;
			// The oxygen clock restarts when the diver leaves the water surface.
			before=Time.time;
			animation.CrossFade(swimAnimation.name);
		}
	}
}
