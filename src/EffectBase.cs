/*
 * Effect item that requires an AniEffectBase component; Init hands off to ItemBase.
 */
using UnityEngine;

[RequireComponent(typeof(AniEffectBase))]
public class EffectBase : ItemBase
{
	public EffectBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
	}
}
