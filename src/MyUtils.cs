using UnityEngine;

public static class MyUtils {

	public static int[] shuffledIntegers (int[] source) {
		return Shuffled (source);
	}

	public static Vector3[] shuffledVectors (Vector3[] source) {
		return Shuffled (source);
	}

	// Fisher-Yates on a copy; the source keeps its order
	static T[] Shuffled<T> (T[] source) {
		T[] result = (T[]) source.Clone ();
		for (int i = 0; i < result.Length; i++) {
			int r = Random.Range (i, result.Length);
			T tmp = result[i];
			result[i] = result[r];
			result[r] = tmp;
		}
		return result;
	}

	/// <summary>
	/// White and red in turn, five times a second.
	/// </summary>
	public static Color BlinkingColor () {
		return ((int) (Time.time * 10f)) % 2 == 0 ? Color.white : Color.red;
	}
}
