/*
 * Keeps a single persistent on-screen display of the frame rate and, when a player exists, the
 * player's speed coefficient. Update counts frames and elapsed time and recomputes fps roughly
 * every half second, while OnGUI draws the latest value on each GUI pass using StringBuilders
 * created in Start.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class FPS : MonoBehaviour
{
    private const float calcRate = 0.5f; // 0.5 s
    private int frameCount;
    private float rateDuration;
    private int fps;
    private GUIStyle bb;

    private StringBuilder mStbFps;
    private StringBuilder mStbSpeed;

    private static FPS mInstance = null;

    void Awake()
    {
        lock (this)
        {
            // The first FPS object to wake becomes the shared instance and survives scene loads;
            // any later copy destroys its own GameObject.
            if (mInstance == null)
            {
                mInstance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }
        
    }

    void Start()
    {
        frameCount = 0;
        rateDuration = 0.0f;
        fps = 0;
        bb = new GUIStyle();
        bb.normal.background = null;
        bb.normal.textColor = Color.black;
        bb.fontSize = 30;
        mStbFps = new StringBuilder(8);
        mStbSpeed = new StringBuilder(10);
    }



    void Update()
    {
        ++frameCount;
        rateDuration += Time.deltaTime;
        
        if(rateDuration > calcRate)
        {
            // Averages over the window: for example, 31 frames in 0.52 s gives 59.6, which the
            // cast truncates to 59.
            fps = (int)(frameCount / rateDuration);
            frameCount = 0;
            rateDuration = 0.0f;
        }
    }

    void OnGUI()
    {
        mStbFps.Remove(0, mStbFps.Length);
        mStbFps.Append("FPS=");
        mStbFps.Append(fps);
        GUI.Label(new Rect(0, Screen.height * 0.5f, 100, 200), mStbFps.ToString(), bb);

        // The speed label is skipped while no player is set.
        if (SEHCharacterManager.Instance.pPlayer != null)
        {
            mStbSpeed.Remove(0, mStbSpeed.Length);
            mStbSpeed.Append("速度：");
            mStbSpeed.Append(SEHCharacterManager.Instance.pPlayer.DisplaySpeedCoefficient());
            GUI.Label(new Rect(0, Screen.height - 50, 50, 200), mStbSpeed.ToString(), bb);
        }
    }
}
