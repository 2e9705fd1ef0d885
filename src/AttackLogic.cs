/*
 * Plain record of one attack: attacker, target and damage dealt.
 */
using UnityEngine;

public class AttackLogic
{
    public UnitLogic srcUnit;                // 攻击者对象
    public UnitLogic desUnit;                // 被攻击者对象
    public float damageHp;                   // 伤害值
}
