/*
 * Unit that, each time its timer reaches AttackInTime, checks a sphere of AttackRange around v3pos
 * and applies AttackHp damage to the first hit collider's parent IAttackLogic.
 */
using UnityEngine;

public class TLogic : UnitLogic
{
	protected override void InitData ()
	{
		base.InitData ();
		HpRegenCtl = false;
	}
	
	public override void LogicUpdate(float deltaTime, Vector3 pos, int state, int section)
	{
		base.LogicUpdate (deltaTime, pos, state, section);
		AttackUpdate ();
	}
	
	/// <summary>
	/// 对角色造成伤害
	/// </summary>
	void AttackUpdate()
	{
		if( curAttackTime >= AttackInTime )
		{
			curAttackTime = 0f;
			Collider[] colls = Physics.OverlapSphere( v3pos, AttackRange, CLayerMark );
			if( colls.Length > 0 )
			{
				IAttackLogic ial = colls[0].transform.parent.GetComponent<IAttackLogic>();
				
				if( ial == null ) return;
				
				AttackLogic aLog = new AttackLogic();
				aLog.damageHp = AttackHp;
				ial.ApplyEffect( aLog );
			}
			return;
		}
		// The timer grows by FixTime per update, not by deltaTime.
		curAttackTime += FixTime;
	}
}
