/*
 * Small callback interfaces that components implement to receive UI shakes, attack effects, motion
 * and HP changes, app pause, input keys, data refreshes, player info, reward completion, purchase
 * results, prop info and state-machine steps.
 */
using System;

public interface IUIShaker
{
	void DoShake(UnityEngine.Vector3 shakeRange);
}
public interface IAttackLogic
{
	void ApplyEffect( AttackLogic attlogic );
}

public interface ICharacterMotion
{
	void OnMotionEnter( ECharacterMotion motion );
	void OnMotionLeave( ECharacterMotion motion );
	void OnHPChange( Int32 currentHP, Int32 increment );
	void Invincible( bool invincible );
	void OnDropOnGround();
	void OnChangeToFly ( bool fly );
}

public interface IPause
{
	void OnAppGlobalPause( bool pause );
}

public interface IFightUpdateInfo
{
    void UpdateCreateMonsHp(int hpId, UnityEngine.Transform target);
    void UpdateRecycleMonsHp(int hpId, BloodBase blood);
    void UpdateBossHpInfo(BloodBase blood);
}

/// <summary>
/// Each EInputKey is delivered through three separate callbacks: key down, held press and key up.
/// </summary>
public interface IInputControl
{
    void OnKeyDown(EInputKey key);
    void OnKeyPress(EInputKey key);
    void OnKeyUp(EInputKey key);
}

public interface IRefreshPlayerData
{
	void Refresh();
}

public interface IUpdateInfo
{
    void UpdatePlayerInfo(RCPlayerData pd);
}

public interface IOnGetRewardFinish
{
    void onFinish();
}
/// <summary>
/// A successful purchase passes an int type code, while a failed one carries no details.
/// </summary>
public interface IPurchase
{
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}

public interface IProp
{
    void PropDetailInfo(DLPropTotalInfo val);
}

/// <summary>
/// Three parameterless hooks, Enter, Execute and Exit, for a state object.
/// </summary>
public interface IFSM
{
    void Enter();
    void Execute();
    void Exit();
}
