using UnityEngine;

public class LineEffect : MonoBehaviour {

	/// <summary>
	/// エフェクトのとなるゲームオブジェクトです。
	/// </summary>
	public GameObject effect;

	void Start () {
		RaycastHit hit;
		// No effect is spawned when the ray hits nothing, and only the owner spawns one for a
		// networked line that starts on every peer.
		if((networkView==null||networkView.isMine)&&Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit)) {
			//エフェクトを着弾点を引数に入れてインスタンス化する
			Network.Instantiate(effect, hit.point, transform.rotation*effect.transform.rotation,0);
		}
	}
}
