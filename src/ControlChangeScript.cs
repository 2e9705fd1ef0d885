/*
 * Cycles a shader deformation. Init resets the state and builds a list of ShaderDeform steps from
 * config: each group entry picks one data id at random, and each data string expands into steps.
 * ScriptLogic, called on each update, moves to the next step once the step's time has passed,
 * wrapping to the first. For type 0 steps it eases an offset vector toward the step target and
 * publishes it to ActivityOnlineCtl and to the _QOffset of every registered material. ResetData
 * restores that vector on the materials, and Release stops the updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShaderDeform : System.Object {
	public int Type;
	public float Time;
	public Vector4 V4;
	public float V4Speed;

	public ShaderDeform(int _type, float _time, Vector4 _v4, float _v4Speed){
		Type = _type;
		Time = _time;
		V4 = _v4;
		V4Speed = _v4Speed;
	}

	/// <summary>
	/// Parses 'type:time:x*y*z*w:speed'. When LockV3 is 1, only x comes from the string and y, z
	/// and w come from Curve_Init. A vector without four parts becomes zero, and a string without
	/// four fields becomes type 0, time 100, speed 0.1.
	/// </summary>
	public ShaderDeform(string _str){
		string[] _all = _str.Split (':');
		if (_all.Length == 4) {
			Type = int.Parse (_all [0]);
			Time = float.Parse (_all [1]);
			V4Speed = float.Parse (_all [3]);

			string[] _v4 = _all [2].Split ('*');
			if (_v4.Length == 4) {
				if (GameGlobalVariable.LockV3 == 1) {
					V4 = new Vector4(float.Parse(_v4[0]), GameGlobalVariable.Curve_Init.y, GameGlobalVariable.Curve_Init.z, GameGlobalVariable.Curve_Init.w);
				} else {
					V4 = new Vector4(float.Parse(_v4[0]), float.Parse(_v4[1]), float.Parse(_v4[2]), float.Parse(_v4[3]));
				}
			} else {
				V4 = Vector4.zero;
			}

		} else {
			Type = 0;
			Time = 100;
			V4 = Vector4.zero;
			V4Speed = 0.1f;
		}
	}
}

public class ControlChangeScript {
	private bool flagStart = false;

	private float curShaderTime = 0;
	private float MaxShaderTime = -1;

	private int ShaderType = 0;
	private int ShaderId = -1;
	private Vector4 ShaderV4 = Vector4.zero;
	private float ShaderV4Speed = 0;

	private Vector4 curShaderV4 = Vector4.zero;

	private List<ShaderDeform> ShaderDeformList = new List<ShaderDeform>();
	private bool UseShaderLogic = true;

	private static float ShaderV4Speed_coefficient = 0.2f;
	/// <summary>
	/// Static, so it is chosen once from CurveEditor and shared by every instance.
	/// </summary>
	private static Vector4 Vector4Reset = GameGlobalVariable.CurveEditor == 0 ? Vector4.zero : GameGlobalVariable.Curve_Init;

	private List<Material> materialList;

	public void Init(int selectID = 1){
		flagStart = false;

		curShaderTime = 0;
		MaxShaderTime = -1;

		ShaderId = -1;

		curShaderV4 = Vector4Reset;

		ShaderDeformList.Clear ();

		InitShaderData (selectID);

		flagStart = true;
	}

	public void InitMaterial (List<Material> _materialList)
	{
		// Only the first list is kept; later calls are ignored.
		if (materialList == null) {
			materialList = _materialList;
		}
	}

	public List<Material> GetMaterial (){
		return materialList;
	}

	private void InitShaderData(int selectID = 1){
		UseShaderLogic = false;

		CfgCollectorManager _instance = CfgCollectorManager.Instance;

		// An unknown group id leaves the list empty and the logic switched off.
		if (!_instance.pShaderDeformGroupEditor.ContainsKey (selectID)) {
			return;
		}
			

		ShaderDeformGroup _group = _instance.pShaderDeformGroupEditor [selectID];

		string[] _all = _group.ScriptData.Split('|');

		List<int> _list = new List<int>();

		foreach (var _alls in _all) {
			string[] _p = _alls.Split('*');
			// An entry such as '3*7' picks one of its '*'-separated ids via RandomHelper.GetRandom
			// over the number of options.
			int _rand = RandomHelper.GetRandom (_p.Length);

			_list.Add (int.Parse(_p [_rand]));
		}

		foreach (var _list2 in _list) {
			ShaderDeformData _data = _instance.pShaderDeformDataEditor [_list2];

			string[] _script = _data.ScriptData.Split ('|');

			foreach (var _s2 in _script) {
				ShaderDeformList.Add (new ShaderDeform (_s2));
			}
		}

		if (ShaderDeformList != null && ShaderDeformList.Count > 0) {
			UseShaderLogic = true;
		}
	}


	public void ScriptLogic(int state)
	{
		if (!flagStart) {
			return;
		}

        if (((state >> (int)ConsumeState.Type_AniStop) & 1) == 1)
        {
            return;
        }

		if (UseShaderLogic) {

			// MaxShaderTime starts at -1, so the first call loads step 0 at once. A call that
			// loads a step does not advance curShaderTime.
			if (curShaderTime > MaxShaderTime) {
				curShaderTime = 0;

				ShaderId++;

				if (ShaderId >= ShaderDeformList.Count) {
					ShaderId = 0;
				}

				ShaderDeform _sd = ShaderDeformList [ShaderId];

				ShaderType = _sd.Type;
				MaxShaderTime = _sd.Time;
				ShaderV4 = _sd.V4;
				ShaderV4Speed = _sd.V4Speed;

				// pShaderOffsetChange is cleared on each step change and set again while a type 0
				// step runs.
				MonoSingleton<ActivityOnlineCtl>.Instance.pShaderOffsetChange = false;

			} else {
				curShaderTime += Time.deltaTime;

				// Steps of any other type only wait out their time.
				if (ShaderType == 0) {
					MonoSingleton<ActivityOnlineCtl>.Instance.pShaderOffsetChange = true;
					// The Lerp factor is V4Speed × 0.2 per call; for example, speed 0.1 closes 2%
					// of the gap on each update.
					curShaderV4 = Vector4.Lerp (curShaderV4, ShaderV4, ShaderV4Speed * ShaderV4Speed_coefficient);	
					MonoSingleton<ActivityOnlineCtl>.Instance.pShaderOffset = curShaderV4;

					if (materialList != null) {
						foreach (Material _m in materialList) {
							_m.SetVector ("_QOffset", curShaderV4);
						}
					}
				}
			}
		
		}
	}

	public void ResetData(){
		if (materialList != null) {
			foreach (Material _m in materialList) {
				// Leaves curShaderV4 and the step index untouched; Init resets those.
				_m.SetVector ("_QOffset", Vector4Reset);
			}
		}
	}

	public void Release(){
		// Only stops ScriptLogic; the step list and materials are kept.
		flagStart = false;
	}
}
