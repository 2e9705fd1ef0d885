/// <summary>
/// aiSimpleness collider.
/// </summary>
using UnityEngine;

public class AiSimplenessCollider : MonoBehaviour {

	private AiSimplenessLogic mAiSimplenessLogic;

	// Use this for initialization
	void Start () {
		if(mAiSimplenessLogic == null)
		{
			// Three levels up is the same root that BaseCollider uses. If no AiSimplenessLogic is
			// found there, OnTriggerEnter does nothing.
			mAiSimplenessLogic = transform.parent.parent.parent.GetComponent<AiSimplenessLogic>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.gameObject.layer == 12 && mAiSimplenessLogic != null)
		{
			// Touching this collider affects both sides: the AI is set to Die, the camera shakes,
			// and the player dies.
			ChangeBossDie();
			SEHCameraManage.Instance.StarCameraShake(CameraShakeType.SpeedUp);
			SEHCharacterManager.Instance.pPlayer.Die(SEHRunner.EDieEventType.Normal,1f);
		}
	}

	//可以吃boss
	public void ChangeBossDie(bool _createCoin = false)
	{
		if(mAiSimplenessLogic != null)
		{
			mAiSimplenessLogic.SetMonsterBehaviour(MonsterBehaviour.Die);
		}
		if(_createCoin)
		{
			// With _createCoin, three props are spawned at one point, half a unit above the AI.
			for(int i = 0; i < 3; i ++)
			{
				SceneSectionManager.Instance.AddProp("41002", "Prefabs/GameScene/Prop/ttm_prop_ybgAuto", mAiSimplenessLogic.transform.position + new Vector3(0,0.5f,0));
			}
		}
	}
}
