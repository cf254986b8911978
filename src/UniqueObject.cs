/*
 * Keeps its object across scene loads, and after each load destroys it unless it is the first
 * UniqueObject with the same tag that the search returns.
 */
using UnityEngine;

/// <summary>
/// シーンを跨いで生存するゲームオブジェクトは1種類のみ。
/// </summary>
public class UniqueObject : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	private void OnLevelWasLoaded(){ 
		UniqueObject[] obj=FindObjectsOfType(typeof(UniqueObject)) as UniqueObject[];
		foreach(UniqueObject go in obj){
			if(go.tag==tag) {
				if(go!=this) {
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
