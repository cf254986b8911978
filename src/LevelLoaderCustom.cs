using UnityEngine;
using System.Collections;

/// <summary>
/// レベルの読み込み演出。
/// </summary>
[RequireComponent(typeof(UniqueObject))]
public class LevelLoaderCustom : MonoBehaviour {

	/// <summary>
	/// シーン切り替えの間にかかる時間。
	/// </summary>
	public float switchingTime;
	/// <summary>
	/// 読み込むテクスチャ。
	/// </summary>
	public Unit[] units;
	/// <summary>
	/// テクスチャの描画深度。
	/// </summary>
	public int depth;
	/// <summary>
	/// テクスチャ描画時間。
	/// </summary>
	public float spend;
	/// <summary>
	/// 描画テクスチャのアルファ値
	/// </summary>
	private float alpha = 0f;
	/// <summary>
	/// 現在のテクスチャインデックス
	/// </summary>
	private int currentIndex = -1;
	
	/// <summary>
	/// このインスタンスを取得する。
	/// </summary>
	/// <returns>
	/// このインスタンス。
	/// </returns>
	public static LevelLoaderCustom GetLoader() {
		// Returns null when no loader is in the scene; the loader survives scene loads through
		// UniqueObject.
		return FindObjectOfType(typeof(LevelLoaderCustom)) as LevelLoaderCustom;
	}

	/// <summary>
	/// レベルを読み込む。
	/// </summary>
	/// <param name='name'>
	/// 読み込むレベルの名前。
	/// </param>
	public IEnumerator LoadLevel(string name) {
		// シャッフル
		ShuffleUnit();
		// シーン終了演出が終わるのを持つ。
		yield return StartCoroutine(EndOfShift());
		// 1フレーム後にシーンを切り替える。
		yield return new WaitForEndOfFrame();
		// The texture fades in over switchingTime, then holds fully opaque for spend seconds
		// before the scene changes.
		yield return StartCoroutine(FadeIn());
		yield return new WaitForSeconds(spend);
		// シーン切り替え
		Application.LoadLevel(name);
		// The fade-out keeps running after the scene change, because this object is kept across
		// loads.
		yield return StartCoroutine(FadeOut());
	}

	/// <summary>
	/// 完全に消えるまで待つ
	/// </summary>
	/// <returns>The of shift.</returns>
	private IEnumerator EndOfShift() {
		// Always waits at least one frame, so a fade still running from an earlier load has
		// finished before a new one starts.
		do {
			yield return null;
		}while(alpha>0f);
	}

	/// <summary>
	/// 描画ユニットをシャッフル。
	/// </summary>
	private void ShuffleUnit() {
		// 総重さを測る。
		int sum=0;
		foreach(Unit unit in units) {
			sum+=unit.weight;
		}
		// Example: weights 1 and 3 give sum 4; r of 0 picks index 0, and r of 1 to 3 picks index
		// 1.
		int r = Random.Range(0, sum);
		int ref_i = 0;
		// If the weights sum to zero, no unit is picked and the index stays -1.
		currentIndex=-1;
		for(int i=0; i<units.Length;i++) {
			Unit unit=units[i];
			if(ref_i<=r&&r<(ref_i+unit.weight)){
				currentIndex=i;
				break;
			}
			ref_i+=unit.weight;
		} 
	}

	/// <summary>
	/// 選ばれたテクスチャを描画する。
	/// </summary>
	private void OnGUI() {
		// The texture is only drawn while alpha is above zero, so the index is only read during a
		// fade.
		if(alpha>0f) {
			GUI.depth=depth;
			Color c=GUI.color;
			c.a=alpha;
			GUI.color=c;
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),units[currentIndex].texture);
		}
	}
	
	/// <summary>
	/// フェードイン
	/// </summary>
	private IEnumerator FadeIn() {
		alpha=0f;
		float start=Time.fixedTime;
		do {
			// Example: with switchingTime 2, one second in gives alpha 0.5.
			alpha=Mathf.Clamp((Time.fixedTime-start)/switchingTime, 0f,1f);
			yield return null;
		}while((Time.fixedTime-start)<switchingTime);
		alpha=1f;
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	private IEnumerator FadeOut() {
		alpha=1f;
		float start=Time.fixedTime;
		do {
			// Example: with switchingTime 2, half a second in gives alpha 0.75.
			alpha=Mathf.Clamp(1f-((Time.fixedTime-start)/switchingTime), 0f,1f);
			yield return null;
		}while((Time.fixedTime-start)<switchingTime);
		alpha=0f;
	}

	[System.Serializable]
	public class Unit {
		/// <summary>
		/// 読み込むテクスチャ。
		/// </summary>
		public Texture texture;
		/// <summary>
		/// 読み込むテクスチャの出力確率。
		/// </summary>
		public int weight;
	}
}
