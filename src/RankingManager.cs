using UnityEngine;

/// <summary>
/// ランキングの管理
/// </summary>
public class RankingManager {

	private RankingManager() {
	}

	/// <summary>
	/// キーの形式
	/// </summary>
	public static string format = "Player{0:0}";
	
	/// <summary>
	/// 最大ランキング数
	/// </summary>
	public static int MAX_RANKINGS = 10;
	private static string LAST_RANK="LAST_RANK";

	/// <summary>
	/// ランキングに追加します.
	/// 戻り値はランクが何位になったか.
	/// </summary>
	/// <returns>ランキング</returns>
	/// <param name="score">追加するスコア</param>
	public static int AddScore(float score) {
		// 出力
		int result=MAX_RANKINGS;
		bool first = true;
		// Walks down the ranks, putting the carried score where it beats the stored one and
		// carrying the displaced score on down.
		float carried = score;
		for (int i = 0; i < MAX_RANKINGS; i++) {
			// Ranks never written read as 0, so a score of 0 or below never enters the list.
			float stored = PlayerPrefs.GetFloat(string.Format (format, i));
			if(stored<carried) {
				PlayerPrefs.SetFloat(string.Format (format, i), carried);
				carried=stored;
				if(first) {
					first=false;
					// The new score's rank is the first place it displaced; if none, the result
					// stays MAX_RANKINGS.
					result=i;
				}
			}
		}
		PlayerPrefs.SetInt(LAST_RANK, result);
		PlayerPrefs.Save();
		return result;
	}

	/// <summary>
	/// 指定したランクのランキングを取得する.
	/// </summary>
	/// <returns>スコア</returns>
	/// <param name="i">ランク</param>
	public static float GetScore(int i) {
		return PlayerPrefs.GetFloat(string.Format (format, i));
	}

	/// <summary>
	/// 最後のランキングを取得する.
	/// </summary>
	/// <returns>ランカー</returns>
	public static int GetLastRank() {
		return PlayerPrefs.GetInt(LAST_RANK);
	}

	/// <summary>
	/// 最終ランキングをリセットする.
	/// </summary>
	public static void ResetLastRank() {
		// -1 marks that no recent rank exists; GetLastRank returns it until the next AddScore.
		PlayerPrefs.SetInt(LAST_RANK, -1);
	}
}
