/*
 * Lazily created singleton holding no data of its own.
 */
using UnityEngine;

public class UnitData
{
	private static UnitData mInstance;	
	public static UnitData Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = new UnitData();
			}
			return mInstance;
		}
	}
}
