/*
 * Attaches an animation prop to a chosen node while a matching animation plays. Awake finds the
 * prop among this object's direct children by the name of pObjAniProp and hides it.
 * ActiveProp(true) reparents the prop under pTransSet with the configured pose, and
 * ActiveProp(false) resets its local pose and hides it.
 */
using UnityEngine;
using RewrieteInspector;

public class UIAniProp : MonoBehaviour
{
	private Transform mTrans;

	[Rename("角色Id")]
	public int pId;

	[Rename("动画道具")]
	public Transform pObjAniProp;
	[Rename("放置节点")]
	public Transform pTransSet;
	[Rename("放置位置")]
	public Vector3 pPosSet = Vector3.zero;
	[Rename("放置角度")]
	public Vector3 pAngSet = Vector3.zero;
	[Rename("放置大小")]
	public Vector3 pSizeSet = Vector3.one;

	private Transform mTransAniProp;

	private void Awake()
	{
		mTrans = transform;

		if (pObjAniProp == null)
		{
			return;
		}

		mTransAniProp = mTrans.FindChild(pObjAniProp.name);

		ActiveProp(string.Empty, false);
	}

	public void ActiveProp(string aniName, bool value)
	{
		if (mTransAniProp == null || pTransSet == null)
		{
			return;
		}

		if (value)
		{
			mTransAniProp.SetParent(pTransSet);
			mTransAniProp.localPosition = pPosSet;
			mTransAniProp.localEulerAngles = pAngSet;
			mTransAniProp.localScale = pSizeSet;

			bool isAct = false;
			// Only these id and animation pairs show the prop, e.g. pId 4101 with Idle2; any other
			// pair leaves it reparented but inactive.
			switch (pId)
			{
				case 2101:
					if (aniName.Equals("Start1"))
					{
						isAct = true;
					}
					break;

				case 4101:
					if (aniName.Equals("Idle2"))
					{
						isAct = true;
					}
					break;

				case 5101:
					if (aniName.Equals("Idle1"))
					{
						isAct = true;
					}
					break;
			}

			if (isAct)
			{
				mTransAniProp.gameObject.SetActive(true);
			}
		}
		else
		{
			// The prop is not moved back under this object; it stays under pTransSet with an
			// identity local pose.
			mTransAniProp.localPosition = Vector3.zero;
			mTransAniProp.localRotation = Quaternion.identity;
			mTransAniProp.localScale = Vector3.one;
			mTransAniProp.gameObject.SetActive(false);
		}
	}
}
