using UnityEngine;
using System.Collections;

/// <summary>
/// 手動操作ゲームコントローラ。
/// </summary>
[RequireComponent(typeof(Animation))]
public class GameController : MonoBehaviour {

	public float spendTime {
		get {
			return spend;
		}
		private set {
			spend = value;
		}
	}
	/// <summary>
	/// ゲームの制限時間。
	/// </summary>
	public float limit=180f;
	/// <summary>
	/// ダイバー。
	/// </summary>
	private DiverController diver;

	/// <summary>
	/// 浮遊物の発生中心点。
	/// </summary>
	public Vector3 center;
	/// <summary>
	/// 浮遊物の発生量。
	/// </summary>
	public Vector3 size;

	/// <summary>
	/// 酸素。
	/// </summary>
	public Bubble bubble;
	/// <summary>
	/// ごみ。
	/// </summary>
	public Gold gold;
	/// <summary>
	/// 敵。
	/// </summary>
	public Shark shark;

	/// <summary>
	/// 酸素数
	/// </summary>
	public int bubbleCount;
	/// <summary>
	/// ごみ数。
	/// </summary>
	public int goldCount;
	/// <summary>
	/// 敵数。
	/// </summary>
	public int sharkCount;

	/// <summary>
	/// 準備する時のアニメーション。
	/// </summary>
	public AnimationClip readyAnimation;
	/// <summary>
	/// スタートのアニメーション。
	/// </summary>
	public AnimationClip startAnimation;
	/// <summary>
	/// ゲーム終了のアニメーション。
	/// </summary>
	public AnimationClip endAnimation;
	/// <summary>
	/// スタートした時間。
	/// </summary>
	private float start;
	/// <summary>
	/// スタートして経過した時間。
	/// </summary>
	private float spend;

	void Start () {
		// Needs a DiverController in the scene; GameThread reads it.
		diver=FindObjectOfType(typeof(DiverController)) as DiverController;
		StartCoroutine(GameThread());
		for(int i=0;i<bubbleCount;i++) {
			// Each object is placed at random inside the box of the given size around center.
			Instantiate(bubble, new Vector3(center.x+size.x*Random.value-size.x/2f, center.y+size.y*Random.value-size.y/2f, center.z+size.z*Random.value-size.z/2f), bubble.transform.rotation);
		}
		for(int i=0;i<goldCount;i++) {
			Instantiate(gold, new Vector3(center.x+size.x*Random.value-size.x/2f, center.y+size.y*Random.value-size.y/2f, center.z+size.z*Random.value-size.z/2f), gold.transform.rotation);
		}
		for(int i=0;i<sharkCount;i++) {
			Instantiate(shark, new Vector3(center.x+size.x*Random.value-size.x/2f, center.y+size.y*Random.value-size.y/2f, center.z+size.z*Random.value-size.z/2f), shark.transform.rotation);
		}
	}

	/// <summary>
	/// 浮遊物発生範囲。
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.color=Color.green;
		Gizmos.DrawWireCube(center, size);
	}

	/// <summary>
	/// ゲームを進行する。
	/// </summary>
	private IEnumerator GameThread() {
		//レディゴー
		diver.enabled=false;
		animation.Play(readyAnimation.name);
		// The diver gets no input until the ready animation has finished.
		yield return new WaitForSeconds(readyAnimation.length);
		diver.enabled=true;
		animation.Play(startAnimation.name);
		//スタート開始時間を記録
		start=Time.time;
		//ゲーム内容
		while(spend<limit) {
			// Stops once limit is reached, so spendTime ends at exactly limit.
			spend=Mathf.Clamp(Time.time-start, 0, limit);
			yield return null;
		}
		diver.enabled=false;
		//ゲーム終了のアニメーション
		animation.Play(endAnimation.name);
		yield return new WaitForSeconds(endAnimation.length);
		//入力に基づいたランキングデータを作成して
		RankingManager.AddScore(diver.correct);
		//リザルト画面に遷移する
		StartCoroutine(LevelLoaderCustom.GetLoader().LoadLevel("Result"));
	}
}
