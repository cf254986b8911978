using UnityEngine;

/// <summary>
/// 破壊時に置換を行う。
/// </summary>
public class ReplacementOnDestroy : MonoBehaviour {
	/// <summary>
	/// 置換後のオブジェクト。
	/// </summary>
	public GameObject next;
	/// <summary>
	/// アプリケーションが終了中か。
	/// </summary>
	private bool quitting;

	void OnApplicationQuit() {
		quitting=true;
	}

	/// <summary>
	/// 破壊された時に置換する。
	/// </summary>
	public void OnDestroy() {
		// What a level load or the quit destroys is not replaced, and only the owner replaces a
		// networked object that is destroyed on every peer.
		if(next==null||quitting||Application.isLoadingLevel||(networkView!=null&&!networkView.isMine)) {
			return;
		}
		// 置き換える
		GameObject go = Network.Instantiate(next, transform.position, transform.rotation, 0) as GameObject;
		Transform[] my = GetComponentsInChildren<Transform>();
		Transform[] other = go.GetComponentsInChildren<Transform>();
		// Child transforms are copied by index, so both hierarchies must list their children in
		// the same order.
		for(int i=0;i<Mathf.Min(my.Length, other.Length);i++) {
			other[i].localPosition=my[i].localPosition;
			other[i].localRotation=my[i].localRotation;
			other[i].localScale=my[i].localScale;
		}
	}
}
