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
	/// 破壊された時に置換する。
	/// </summary>
	public void OnDestroy() {
		if(next==null) {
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
