/*
 * Parses pipe-separated config strings into world-space points and integer action codes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AnalyzeOrder {
	/// <summary>
	/// Each '|' entry is a local offset 'x*y*z', rotated by tf's rotation and added to tf's
	/// position. Example: '0*0*1' with tf unrotated at (5,0,0) gives (5,0,1).
	/// </summary>
	public static List<Vector3> StrToV3(string str, Transform tf){
		List<Vector3> _list = new List<Vector3>();
		Quaternion _rot = Quaternion.Euler (tf.eulerAngles);

		string[] _all = str.Split ('|');
		for (int i = 0; i < _all.Length; i++) {
			string[] _xyz = _all [i].Split ('*');
			_list.Add (_rot * new Vector3(float.Parse(_xyz[0]), float.Parse(_xyz[1]), float.Parse(_xyz[2])) + tf.position);
		}

		return _list;
	}

	public static List<int> StrToAction(string str){
		List<int> _list = new List<int>();

		// A null string yields an empty list.
		if (str != null) {
			string[] _all = str.Split ('|');
			for (int i = 0; i < _all.Length; i++) {
				_list.Add (int.Parse (_all [i]));
			}
		}

		return _list;
	}
}
