/*
 * Scales a sky object to fill the scene camera's view. After the first frame ends, it measures the
 * visible width along world z and the height along y at a depth equal to the sky's x position. It
 * then checks every sixth frame and rescales only when the screen size has changed.
 */
using System.Collections;
using UnityEngine;

public class MainSky : MonoBehaviour
{
    Transform myTrans;
    Vector3 mInitSkyScale;

    int mUpdateFrame;

    int mWidth;
    int mHeight;

    void Awake()
    {
        myTrans = transform;
    }
	
	void Start ()
    {
        mWidth = Screen.width;
        mHeight = Screen.height;

        StartCoroutine(DealyCaculate());
	}

    IEnumerator DealyCaculate()
    {
        yield return new WaitForEndOfFrame();
        SetSkyScale();
    }

    /// <summary>
    /// 设置天空大小
    /// </summary>
    void SetSkyScale()
    {
        Camera cam = UISceneCameraManager.Instance.pCamera;
        float posx = myTrans.position.x;

        Vector3 a = cam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2f, posx));
        Vector3 b = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2f, posx));
        float WidthDistance = Mathf.Abs(b.z - a.z) * 0.5f;


        Vector3 c = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0, posx));
        Vector3 d = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height, posx));
        float HeightDistance = Mathf.Abs(c.y - d.y) * 0.5f;

        // Half-extents are divided by 5, so a view 20 units wide gives a z scale of 2.
        myTrans.localScale = new Vector3(1, HeightDistance / 5, WidthDistance / 5);
    }
	
	void Update ()
    {
        mUpdateFrame++;
        if (mUpdateFrame % 6 == 0)
        {
            // Resetting keeps the counter small; the check runs on frames 6, 12 and so on.
            mUpdateFrame = 0;
            OnLimitUpdate();
        }

	}

    void OnLimitUpdate()
    {
        if (Screen.width != mWidth || Screen.height != mHeight)
        {
            mWidth = Screen.width;
            mHeight = Screen.height;
            SetSkyScale();
        }
    }
}
