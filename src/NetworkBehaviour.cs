/*
 * Relays Unity's lifecycle, physics and mouse callbacks to the other components on this GameObject
 * as suffixed messages, split by role. Each callback checks two conditions independently: on the
 * server it sends the name with OnServer appended, and where this peer's networkView is its own it
 * sends the name with OnMine appended. A server that also owns the view gets both messages, the
 * server one first, while a client that does not own it gets neither. DontRequireReceiver lets a
 * component define only the variants it needs. Collider, Collision and hit arguments are passed on
 * as received.
 */
using UnityEngine;

/// <summary>
/// 通信対戦を補助する。
/// </summary>
[RequireComponent(typeof(NetworkView))]
public class NetworkBehaviour : MonoBehaviour {

	/// <summary>
	/// For example, a component that defines only UpdateOnMine runs that logic each frame on the
	/// owning peer and nowhere else.
	/// </summary>
	void Update(){
		if(Network.isServer) {
			SendMessage("UpdateOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("UpdateOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void LateUpdate(){
		if(Network.isServer) {
			SendMessage("LateUpdateOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("LateUpdateOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Relayed once per physics step, so FixedUpdateOnServer suits physics work that only the
	/// server should drive.
	/// </summary>
	void FixedUpdate(){
		if(Network.isServer) {
			SendMessage("FixedUpdateOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("FixedUpdateOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Awake and Start relay only once, using the role known at that moment, so a peer whose role
	/// changes later does not get these messages again.
	/// </summary>
	void Awake(){
		if(Network.isServer) {
			SendMessage("AwakeOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("AwakeOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start(){
		if(Network.isServer) {
			SendMessage("StartOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("StartOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Reset runs in the editor when the component is added or reset, and the same two checks apply
	/// there.
	/// </summary>
	void Reset(){
		if(Network.isServer) {
			SendMessage("ResetOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("ResetOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnMouseEnter(){
		if(Network.isServer) {
			SendMessage("OnMouseEnterOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseEnterOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnMouseOver(){
		if(Network.isServer) {
			SendMessage("OnMouseOverOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseOverOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnMouseExit(){
		if(Network.isServer) {
			SendMessage("OnMouseExitOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseExitOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Mouse callbacks need a collider on this object, and each one relays under the same two
	/// checks.
	/// </summary>
	void OnMouseDown(){
		if(Network.isServer) {
			SendMessage("OnMouseDownOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseDownOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnMouseUp(){
		if(Network.isServer) {
			SendMessage("OnMouseUpOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseUpOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnMouseDrag(){
		if(Network.isServer) {
			SendMessage("OnMouseDragOnServer", SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnMouseDragOnMine", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Trigger, collision and controller callbacks forward their argument, so receivers such as
	/// OnTriggerEnterOnMine get the same Collider that the engine passed.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		if(Network.isServer) {
			SendMessage("OnTriggerEnterOnServer", collider, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnTriggerEnterOnMine", collider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerStay(Collider collider){
		if(Network.isServer) {
			SendMessage("OnTriggerStayOnServer", collider, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnTriggerStayOnMine", collider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider collider){
		if(Network.isServer) {
			SendMessage("OnTriggerExitOnServer", collider, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnTriggerExitOnMine", collider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionEnter(Collision collision){
		if(Network.isServer) {
			SendMessage("OnCollisionEnterOnServer", collision, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnCollisionEnterOnMine", collision, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionStay(Collision collision){
		if(Network.isServer) {
			SendMessage("OnCollisionStayOnServer", collision, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnCollisionStayOnMine", collision, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionExit(Collision collision){
		if(Network.isServer) {
			SendMessage("OnCollisionExitOnServer", collision, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnCollisionExitOnMine", collision, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Sent only when a CharacterController on this object hits a collider while moving.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(Network.isServer) {
			SendMessage("OnControllerColliderHitOnServer", hit, SendMessageOptions.DontRequireReceiver);
		}
		if(networkView.isMine){
			SendMessage("OnControllerColliderHitOnMine", hit, SendMessageOptions.DontRequireReceiver);
		}
	}
}
