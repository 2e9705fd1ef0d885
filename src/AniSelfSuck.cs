/*
 * Magnet and size behaviour for a collectible. While beSuck is on and the Magnet bit is set, the
 * object is pulled toward pos when it lies ahead within range; with UseMinSuck, it is collected as
 * a coin once it is close enough in z. With UseDoubleSize, its scale eases toward 1.5 while the
 * DoubleSize bit is set and returns to 1 otherwise.
 */
using UnityEngine;

public class AniSelfSuck : AniBase {
	public bool beSuck = false;

	/// <summary>
	/// 开启两倍尺寸</summary>
	public bool UseDoubleSize;
	/// <summary>
	/// 开启最小值吸取</summary>
	public bool UseMinSuck;

	/// <summary>
	/// 吸附在目标上--偏移值<默认 0> </summary>
	private Vector3 SuckAddV3;
	/// <summary>
	/// 当前尺寸倍数 </summary>
	private float curScale = 1;
	/// <summary>
	/// 最大倍数 </summary>
	private float MaxScale = 1.5f;
	/// <summary>
	/// 最大倍数时间 </summary>
	private float MaxScaleTime = 15;

	/// <summary>
	/// 吸取指定距离 </summary>
	public int SuckLengthDistance = 5;
	/// <summary>
	/// 吸取到指定点的距离 </summary>
	public int SuckToPosDistance = 5;
	/// <summary>
	/// 吸取力度 </summary>
	public int SuckStrength = 10;

	/// <summary>
	/// x y z 固定偏移</summary>
	public Vector3 SuckXYZ = Vector3.zero;

	/// <summary>
	/// 最小吸取 道具距离</summary>
	public float MinSuckDic = 1; 

	public override void Init (){
		base.Init ();

		// The fixed offset is copied at Init, so later edits to SuckXYZ take effect only at the
		// next Init.
		SuckAddV3 = new Vector3(SuckXYZ.x,SuckXYZ.y,SuckXYZ.z);

		transform.localScale = Vector3.one;
		curScale = 1;
	}

	public override void UpdateBehaviour (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateBehaviour (deltaTime, pos, state, section);

		if (beSuck && (((state >> (int)ConsumeState.Type_Magnet) & 1) == 1)) {
			// A positive dis means the object lies ahead of pos along z.
			float dis = transform.position.z - pos.z;

			// Both checks must pass: dis must lie in (0, SuckLengthDistance) and the straight-line
			// distance must be under SuckToPosDistance. The Lerp factor is deltaTime times
			// SuckStrength; for example, 0.016 × 10 closes 16% of the gap, and SuckAddV3 is added
			// after every step.
			if (dis < SuckLengthDistance && dis > 0 && Vector3.Distance(transform.position, pos) < SuckToPosDistance) {

                if (UseSpeedCoefficient)
                {
                    transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * SuckStrength * SEHCharacterManager.Instance.pPlayer.GetSpeedFactor()) + SuckAddV3;
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * SuckStrength) + SuckAddV3;
                }
			} 

			// Uses the absolute value of dis, so an object just behind pos also counts; it is
			// recycled right after GetCoin.
			if (UseMinSuck && MinSuckDic > Mathf.Abs(dis)) {
				SceneSectionManager.Instance.GetCoin ();
				SceneSectionManager.Instance.PropRecycle (gameObject);
			}

		}

		if (UseDoubleSize) {
			if(((state >> (int)ConsumeState.Type_DoubleSize) & 1) == 1){
				// Eases with factor deltaTime × 15. curScale is not reset when the bit clears, so
				// the next boost resumes from its last value.
				curScale = Mathf.Lerp (curScale, MaxScale, Time.deltaTime * MaxScaleTime);
				transform.localScale = Vector3.one * curScale;
			}else{
				transform.localScale = Vector3.one;
			}
		}
	}
}
