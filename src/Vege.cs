using UnityEngine;

public class Vege {

	private Vege() {
	}

	/// <summary>
	/// ベジェ曲線を評価する。
	/// </summary>
	/// <returns>The evalute.</returns>
	/// <param name="t">T.</param>
	/// <param name="values">Values.</param>
	public static float Evalute(float t, params float[] values) {
		float sum=0f;
		float n=values.Length-1;
		for(int i=0; i<values.Length; i++) {
			// Bernstein form: each control value is weighted by C(n,i)·t^i·(1−t)^(n−i); with
			// values 0,1,2 at t 0.5 that gives 1.
			sum+=values[i]*Mathf.Pow(t, i)*Mathf.Pow(1f-t, n-i)*Combination(n, i);
		}
		float max = Mathf.Max(values);
		float min = Mathf.Min(values);
		
		// The result is kept between the smallest and largest control value.
		return Mathf.Clamp(sum, min,max);
	}

	/// <summary>
	/// 組み合わせ.
	/// </summary>
	/// <returns>The combination.</returns>
	/// <param name="n">N.</param>
	/// <param name="r">R.</param>
	public static float Combination(float n,float r) {
		// Example: Combination(4,2) is 24 divided by 2 factorial and by 2 factorial, which gives
		// 6.
		return Permutation(n,r)/Fact (r);
	}

	/// <summary>
	/// 順列.
	/// </summary>
	/// <returns>The permutation.</returns>
	/// <param name="n">N.</param>
	/// <param name="r">R.</param>
	public static float Permutation(float n, float r) {
		return Fact(n)/Fact(n-r);
	}

	/// <summary>
	/// 階乗
	/// </summary>
	/// <returns>The fact.</returns>
	/// <param name="v">V.</param>
	public static float Fact(float v) {
		float result=1f;
		// Fractional values are not handled; 0 and 1 both give 1.
		for(int i=2;i<=v;i++) {
			result*=i;
		}
		return result;
	}
}
