/*
 * Keeps shared integer values in public static fields that any code may read or change; seven
 * start at zero, the other eight at the values set here.
 */
using UnityEngine;

public sealed class GlobalInitValue
{
	public static int pCoin;
	public static int EndlessNum;
	public static int CiTie;
	public static int LianTiao;
	public static int ChongZhuang;
	public static int ShuangBeiCoin;
    public static int HuDun;
    public static int pReborn = 3;
    public static int pBTMoney = 9000000;
    public static int HpNun = 2;
    public static int SpeedNum = 2;
    public static int MagnetNum = 2;

    public static int Physical = 15;

    public static int BigSkillNum = 2;

    public static int DCoinNum = 2;
}
