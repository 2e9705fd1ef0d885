/*
 * Runs the game camera rig as one globally reachable instance: Awake caches the child named Camera
 * and the effect components on it, and public methods set targets and flags that FixedUpdate eases
 * toward every physics step. Position, rotation and field of view each approach their target by
 * linear interpolation and switch themselves off once within 0.05 of it. Shake presets hand curves
 * to the two channels of HangCameraShake, and speed-line effects are created on first use through
 * SEHEffectManage and afterwards only toggled.
 */
using UnityEngine;

public class SEHCameraManage : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Instance is null until this component has awoken and refers to the most
    /// recently awoken one if several exist.
    /// </summary>
    private static SEHCameraManage mInstance = null;

    public static SEHCameraManage Instance {
        get { return mInstance; }
    }

    private Transform mCameraParent;
    public Transform pCameraParent {get { return mCameraParent; }}

    private SmoothFollow mSmoothFollow;
    public SmoothFollow pSmoothFollow {get { return mSmoothFollow; }}
    
    private HangCameraShake mHangCameraShake;
    /// <summary>
    /// Local angles captured in Awake; ResetCameraPos and ResetCameraMove return the camera to
    /// them.
    /// </summary>
    private Vector3 mCameraAngle;
    private bool m_bStartCameraEffMove = false;
    private bool m_bDoubleJumpCamera = false;
    private bool m_bIsLookTarget = false;
    private float m_fDoubleJumpCameraY = 0;
    private Vector3 mCameraEffMovePos;
    private Vector3 mCameraEffMoveAngle;
    /// <summary>
    /// Shared easing speed: StartCameraMove and StartSetCameraFieldView both overwrite it, so
    /// starting one changes how fast the other proceeds if it is still running.
    /// </summary>
    private float m_fTimeMultiple;
    private bool m_bIsCameraMovePos = false;
    private bool m_bIsCameraMoveAngle = false;

	private bool mIsChangeCameraView = false;
	private float mCameraViewValue;
	private Camera mCamera;
    public Camera pCamera { get { return mCamera; } }

    /// <summary>
    /// Local x angle captured in Awake, the target of ReSetCameraLerpAnglesX.
    /// </summary>
    private float m_fInitAngleX = 0;

    private bool m_bIsChangeFOV = false;
    /// <summary>
    /// Field of view read in Awake; ResetFOV eases back to it.
    /// </summary>
    private float m_fCurFOV;
    
    private float m_fFOV;
    GameObject m_gSpeedLineEff;

    GameObject m_gSpeedLineEff2;


    GameObject m_gSpeedLineEff3;

    GameObject m_gSpeedLineEff4;
    
    GameObject m_gAwardSpaceSpeedLine;
    private SEHCameraShake mSEHCamShake;
    public SEHCameraShake pSEHCamShake { get { return this.mSEHCamShake; } }

    void Awake()
    {
        mInstance = this;
        // FindChild looks for a direct child named Camera; the camera, shake and effect components
        // are read from that child, while SmoothFollow is read from this object.
        mCameraParent = transform.FindChild("Camera");
        mCamera = mCameraParent.GetComponent<Camera>();
        m_fCurFOV = mCamera.fieldOfView;
        mHangCameraShake = mCameraParent.GetComponent<HangCameraShake>();
        mSmoothFollow = GetComponent<SmoothFollow>();

        mCameraAngle = mCameraParent.transform.localEulerAngles;
        m_bStartCameraEffMove = false;
        m_bIsLookTarget = false;

        m_fInitAngleX = mCameraParent.localEulerAngles.x;

        this.mSEHCamShake = this.mCameraParent.GetComponent<SEHCameraShake>();
        this.mCamAround = this.GetComponentInChildren<CameraAround>();
        if (this.mCamAround != null)
        {
            // CameraAround starts switched off and is exposed through pCamAround for other code to
            // enable.
            this.mCamAround.gameObject.SetActive(false);
        }
        this.mCamWave = this.mCameraParent.GetComponent<CameraWave>();
        this.mCamRadialBlur = this.mCameraParent.GetComponent<CameraRadialBlur>();
        this.mCameraWaterDrop = this.mCameraParent.GetComponent<CameraWaterDrop>();
    }
    // Use this for initialization
    void Start()
    {
        
    }

    private CameraAround mCamAround;
    public CameraAround pCamAround { get { return this.mCamAround; } }
    private CameraWave mCamWave;
    public CameraWave pCamWave { get { return this.mCamWave;}}
    private CameraRadialBlur mCamRadialBlur;
    public CameraRadialBlur pCamRadialBlur { get { return mCamRadialBlur; } }

    private CameraWaterDrop mCameraWaterDrop;
    public CameraWaterDrop pCameraWaterDrop { get { return mCameraWaterDrop; } }

    void FixedUpdate()
    {
        if (m_bIsLookTarget)
        {
            // Inside FixedUpdate Time.deltaTime is the fixed step, so at 0.02 s each step covers
            // 12% of the remaining turn. This runs before the effect move, so an active angle move
            // writes localRotation afterwards and wins for that step.
            mCameraParent.transform.rotation = Quaternion.Lerp(mCameraParent.transform.rotation, Quaternion.Euler(GetLookTargetAngle()), Time.deltaTime * 6);
        }
        if (m_bStartCameraEffMove)
        {
            if (m_bIsCameraMovePos)
            {
                // Each step closes the fraction Time.deltaTime × m_fTimeMultiple of the gap; with
                // multiple 3 and a 0.02 s step that is 6%, so the approach slows near the end and
                // the 0.05 threshold is what ends it.
                mCameraParent.transform.localPosition = Vector3.Lerp(mCameraParent.transform.localPosition, mCameraEffMovePos, Time.deltaTime * m_fTimeMultiple);
                if (Vector3.Distance(mCameraParent.transform.localPosition, mCameraEffMovePos) < 0.05f)
                {
                    m_bIsCameraMovePos = false;
                }
            }
            if (m_bIsCameraMoveAngle)
            {
                mCameraParent.transform.localRotation = Quaternion.Lerp(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle), Time.deltaTime * m_fTimeMultiple);
                // Compares the rotations themselves, so a target such as -10 that reads back as
                // 350 still counts as reached.
                if (Quaternion.Angle(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle)) < 0.05f)
                {
                    m_bIsCameraMoveAngle = false;
                }
            }

            // The move ends only when both the position and the angle parts have reached their
            // targets or were not requested.
            if (!m_bIsCameraMovePos && !m_bIsCameraMoveAngle)
            {
                m_bStartCameraEffMove = false;
            }
        }
        else if (m_bDoubleJumpCamera)
        {
            // Only runs while no effect move is active, so the ResetCameraMove started by
            // CloseDoubleJumpCamera takes over at once. Height above ground beyond 6 units is
            // added to the recorded base y: ground 2 and player at 9.5 give sub 1.5, so camera y =
            // base + 1.5. Below the threshold the camera keeps its last y.
            float groundHeight = SEHCharacterManager.Instance.pPlayer.pGroundHeight;
            Vector3 pos = SEHCharacterManager.Instance.pPlayer.transform.position;
            if (pos.y - groundHeight > 6)
            {
                float sub = pos.y - groundHeight - 6;
                Vector3 cameraPos = mCameraParent.transform.localPosition;
                cameraPos.y = sub + m_fDoubleJumpCameraY;
                mCameraParent.transform.localPosition = cameraPos;
            }
        }


		// This ease and the SetFOV ease below write the same camera; if both are active, each step
		// applies both lerps.
		if (mIsChangeCameraView) {
			float cameraViewByTime=mCamera.fieldOfView;
			mCamera.fieldOfView=Mathf.Lerp(cameraViewByTime,mCameraViewValue,Time.deltaTime*m_fTimeMultiple);
			if(Mathf.Abs(mCamera.fieldOfView-mCameraViewValue)<0.05f)
			{
				mIsChangeCameraView = false;
			}
		}

        if (m_bIsChangeFOV)
        {
            // Uses a fixed rate of 3 rather than m_fTimeMultiple, so SetFOV and ResetFOV always
            // ease at the same speed.
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, m_fFOV, Time.deltaTime * 3);
            if (Mathf.Abs(mCamera.fieldOfView - m_fFOV) < 0.05f)
            {
                m_bIsChangeFOV = false;
            }
        }
    }


    /// <summary>
    /// Finds the world Euler angles that would face the follow target by turning the camera with
    /// LookAt, reading the result and restoring the old angles, so the camera does not visibly
    /// move. Needs mSmoothFollow.pTarget to be set.
    /// </summary>
    public Vector3 GetLookTargetAngle()
    {
        Vector3 temp = mCameraParent.transform.eulerAngles;
        mCameraParent.transform.LookAt(mSmoothFollow.pTarget.transform);
        Vector3 post = mCameraParent.transform.eulerAngles;
        mCameraParent.transform.eulerAngles = temp;
        return post;
    }

    public void SetIsLookAt(bool _b)
    {
        m_bIsLookTarget = _b;
    }

    /// <summary>
    /// Snaps instantly to the origin and the Awake angles and cancels any effect move in progress.
    /// </summary>
    public void ResetCameraPos()
    {
        mCameraParent.transform.localPosition = Vector3.zero;
        mCameraParent.transform.localEulerAngles = mCameraAngle;
        m_bStartCameraEffMove = false;
    }

    /// <summary>
    /// Eased counterpart of ResetCameraPos, using multiple 3 unless another is passed.
    /// </summary>
    public void ResetCameraMove(float _time = 3)
    {
        StartCameraMove(true, Vector3.zero, true, mCameraAngle, _time);
    }

    /// <summary>
    /// Keeps the current local x and y angles and eases only toward the new z, at a fixed multiple
    /// of 10.
    /// </summary>
    public void StartCamereMoveAngleZ(float _z)
    {
        Vector3 tmpAngle = mCameraParent.transform.localEulerAngles;
        tmpAngle.z = _z;

        StartCameraMove(false, Vector3.zero, true, tmpAngle, 10);
    }

    /// <summary>
    /// Eases the local y only; rotation is left alone because the angle flag is false.
    /// </summary>
    public void StartCamereMovePosY(float _y, float _timeMultiple = 1)
    {
        Vector3 tmpPos = mCameraParent.transform.localPosition;
        tmpPos.y = _y;

        StartCameraMove(true, tmpPos, false, Vector3.zero, _timeMultiple);
    }

    /// <summary>
    /// Replaces any move in progress, since targets and flags are overwritten; targets are the
    /// camera child's local position and local Euler angles. Passing both flags false ends the move
    /// on the next FixedUpdate.
    /// </summary>
    public void StartCameraMove(bool _movePos, Vector3 _pos, bool _moveAngle, Vector3 _angel, float _timeMultiple = 1)
    {
        mCameraEffMovePos = _pos;
        mCameraEffMoveAngle = _angel;
        m_fTimeMultiple = _timeMultiple;
        m_bIsCameraMovePos = _movePos;
        m_bIsCameraMoveAngle = _moveAngle;
        m_bStartCameraEffMove = true;
    }


	/// <summary>
	/// Starts the field-of-view ease run in FixedUpdate; time is a per-second multiple, not a
	/// duration.
	/// </summary>
	public void StartSetCameraFieldView(float viewValue,float time=1)
	{
		mCameraViewValue = viewValue;
		m_fTimeMultiple = time;
		mIsChangeCameraView = true;
	}
    public void StartDoubleJumpCamera()
    {
        m_bDoubleJumpCamera = true;
        // The current local y becomes the base to which FixedUpdate adds the player's excess
        // height.
        m_fDoubleJumpCameraY = mCameraParent.transform.localPosition.y;
    }

    public void CloseDoubleJumpCamera()
    {
        if (m_bDoubleJumpCamera)
        {
            // Eases back to the resting pose at multiple 3; nothing happens if the double-jump
            // camera was not on.
            ResetCameraMove(3);
            m_bDoubleJumpCamera = false;
        }
    }

    public void CloseCameraMove()
    {
        // Stops easing wherever the camera currently is, without returning it.
        m_bStartCameraEffMove = false;      
    }

    #region Shake
    /// <summary>
    /// Each preset sets both shake channels with a play type, an axis vector and a curve of keyed
    /// values over time. Die and any type without a case leave the channels untouched; FlySky is
    /// the only preset that passes Loop, and ResetShake stops both channels.
    /// </summary>
    public void StarCameraShake(CameraShakeType _type)
    {
        switch (_type)
        {
            case CameraShakeType.Col:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Once, new Vector3(1, -1, 0), new AnimationCurve(
                        new Keyframe(0, 0.3f),
                        new Keyframe(0.09f, 1),
                        new Keyframe(0.15f, -0.9f),
                        new Keyframe(0.23f, 0.08f))
                        );

                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Once, new Vector3(0, 0.4f, 0), new AnimationCurve(
                        new Keyframe(0, 0.3f),
                        new Keyframe(0.07f, -0.3f),
                        new Keyframe(0.14f, 0.25f),
                        new Keyframe(0.21f, -0.2f),
                        new Keyframe(0.28f, 0.1f))
                        );
                }
                break;
            case CameraShakeType.Die:
                {
                }
                break;
            case CameraShakeType.Thunder:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Once, new Vector3(0.4f, 0, 0), new AnimationCurve(
                        new Keyframe(0, 0.3f),
                        new Keyframe(0.07f, -0.3f),
                        new Keyframe(0.14f, 0.25f),
                        new Keyframe(0.21f, -0.2f),
                        new Keyframe(0.28f, 0.1f))
                        );

                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Once, new Vector3(0, 0.4f, 0), new AnimationCurve(
                        new Keyframe(0, 0.3f),
                        new Keyframe(0.07f, -0.3f),
                        new Keyframe(0.14f, 0.25f),
                        new Keyframe(0.21f, -0.2f),
                        new Keyframe(0.28f, 0.1f))
                        );
                }
                break;
            case CameraShakeType.FlySky:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Loop, new Vector3(0.1f, 0, 0), new AnimationCurve(
                        new Keyframe(0, 0.4f),
                        new Keyframe(0.06f, -0.4f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.2f, -0.4f),
                        new Keyframe(0.25f, 0.4f))
                        );
                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Loop, new Vector3(0, 0.1f, 0), new AnimationCurve(
                        new Keyframe(0, 0.4f),
                        new Keyframe(0.06f, -0.4f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.2f, -0.4f),
                        new Keyframe(0.25f, 0.4f))
                        );
                }
                break;
            case CameraShakeType.SpeedUp:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Once, new Vector3(0.3f, 0, 0), new AnimationCurve(
                        new Keyframe(0, 0.5f),
                        new Keyframe(0.05f, -0.5f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.16f, -0.3f),
                        new Keyframe(0.25f, 0.2f))
                        );
                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Once, new Vector3(0, 0.2f, 0), new AnimationCurve(
                        new Keyframe(0, 0.5f),
                        new Keyframe(0.05f, -0.5f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.16f, -0.3f),
                        new Keyframe(0.25f, 0.2f))
                        );
                }
                break;
            case CameraShakeType.Boss:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Once, new Vector3(0.4f, 0, 0), new AnimationCurve(
                        new Keyframe(0, 0.5f),
                        new Keyframe(0.07f, -0.5f),
                        new Keyframe(0.14f, 0.4f),
                        new Keyframe(0.21f, -0.4f),
                        new Keyframe(0.28f, 0.3f))
                        );
                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Once, new Vector3(0, 0.4f, 0), new AnimationCurve(
                        new Keyframe(0, 0.5f),
                        new Keyframe(0.07f, -0.5f),
                        new Keyframe(0.14f, 0.4f),
                        new Keyframe(0.21f, -0.4f),
                        new Keyframe(0.28f, 0.3f))
                        );
                }
                break;
            case CameraShakeType.Robot:
                {
                    mHangCameraShake.pCameraShakeX.SetData(CameraShake.PlayType.Once, new Vector3(0.3f, 0, 0), new AnimationCurve(
                        new Keyframe(0, 0.4f),
                        new Keyframe(0.06f, -0.4f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.2f, -0.4f),
                        new Keyframe(0.25f, 0.4f))
                        );
                    mHangCameraShake.pCameraShakeY.SetData(CameraShake.PlayType.Once, new Vector3(0, 0.3f, 0), new AnimationCurve(
                        new Keyframe(0, 0.4f),
                        new Keyframe(0.06f, -0.4f),
                        new Keyframe(0.12f, 0.4f),
                        new Keyframe(0.2f, -0.4f),
                        new Keyframe(0.25f, 0.4f))
                        );
                }
                break;
        }
    }

    #endregion


    public void StartCameraVague(float _value)
    {

    }

    public void ResetCameraVague()
    {

    }

    /// <summary>
    /// Returns world position, world Euler angles and local scale at indices 0, 1 and 2;
    /// SetCameraTransformData expects this order and at least three entries.
    /// </summary>
    public Vector3[] GetCurCameraTransformData()
    {
        Vector3[] outDatas = new Vector3[3];
        outDatas[0] = mCameraParent.transform.position;
        outDatas[1] = mCameraParent.transform.eulerAngles;
        outDatas[2] = mCameraParent.transform.localScale;
        return outDatas;
    }

    public void SetCameraTransformData(Vector3[] _data)
    {
        mCameraParent.transform.position = _data[0];
        mCameraParent.transform.eulerAngles = _data[1];
        mCameraParent.transform.localScale = _data[2];
    }

    /// <summary>
    /// Assigns the world position, so _lPos is taken in scene space.
    /// </summary>
    public void SetCameraLocalPos(Vector3 _lPos)
    {
        mCameraParent.transform.position = _lPos;
    }

    /// <summary>
    /// Replaces only the local y angle, keeping x and z.
    /// </summary>
    public void SetCameralocalAngles(float _y)
    {
        Vector3 tmpAngles = mCameraParent.transform.localEulerAngles;
        mCameraParent.transform.localEulerAngles = new Vector3(tmpAngles.x,_y,tmpAngles.z);
    }

    public void SetCameraAnglesX(float _x)
    {
        Vector3 tmpAngles = mCameraParent.transform.localEulerAngles;
        mCameraParent.transform.localEulerAngles = new Vector3(_x, tmpAngles.y,tmpAngles.z);
    }

    /// <summary>
    /// Takes a single easing step toward the x angle recorded in Awake, so it must be called
    /// repeatedly, for instance once per frame, to get there. The angle reads back in 0–360, so
    /// moving from 350 toward 10 passes through 180 rather than across 0.
    /// </summary>
    public void ReSetCameraLerpAnglesX(float _time = 1)
    {
        Vector3 tmpAngles = mCameraParent.transform.localEulerAngles;
        tmpAngles.x = Mathf.Lerp(tmpAngles.x, m_fInitAngleX, Time.deltaTime * _time);
        mCameraParent.transform.localEulerAngles = tmpAngles;
    }

    /// <summary>
    /// Creates the effect on the first call, parented to the camera child so it follows camera
    /// moves; later calls only toggle it and, when showing, move it to _pos.
    /// </summary>
    public void ShowSpeedLine4Eff(bool _isShow, Vector3 _pos = default(Vector3))
    {
        if (m_gSpeedLineEff4 == null)
        {
            m_gSpeedLineEff4 = SEHEffectManage.Instance.CreateEffect("EUI_00_04");
            if (m_gSpeedLineEff4 != null)
            {
                m_gSpeedLineEff4.transform.parent = mCameraParent.transform;
                m_gSpeedLineEff4.transform.localPosition = _pos;
                m_gSpeedLineEff4.transform.localEulerAngles = Vector3.zero;
            }
        }

        if (_isShow)
        {
            m_gSpeedLineEff4.SetActive(true);
            m_gSpeedLineEff4.transform.localPosition = _pos;
        }
        else
        {
            m_gSpeedLineEff4.SetActive(false);
        }
    }

    public void ShowSpeedLine3Eff(bool _isShow, Vector3 _pos = default(Vector3))
    {
        if (m_gSpeedLineEff3 == null)
        {
            m_gSpeedLineEff3 = SEHEffectManage.Instance.CreateEffect("EUI_00_03");
            if (m_gSpeedLineEff3 != null)
            {
                // Unlike the 4 and 1 effects, this one is parented to the rig root, so position
                // and rotation changes on the camera child do not move it.
                m_gSpeedLineEff3.transform.parent = transform;
                m_gSpeedLineEff3.transform.localPosition = _pos;
                m_gSpeedLineEff3.transform.localEulerAngles = Vector3.zero;
            }
        }

        if (_isShow)
        {
            m_gSpeedLineEff3.SetActive(true);
            m_gSpeedLineEff3.transform.localPosition = _pos;
        }
        else
        {
            m_gSpeedLineEff3.SetActive(false);
        }
    }

    public void ShowSpeedLine2Eff(bool _isShow, Vector3 _pos = default(Vector3))
    {
        if (m_gSpeedLineEff2 == null)
        {
            m_gSpeedLineEff2 = SEHEffectManage.Instance.CreateEffect("EUI_00_02");
            if (m_gSpeedLineEff2 != null)
            {
                // Parented to the rig root, like the 3 effect.
                m_gSpeedLineEff2.transform.parent = transform;
                m_gSpeedLineEff2.transform.localPosition = _pos;
                m_gSpeedLineEff2.transform.localEulerAngles = Vector3.zero;
            }
        }

        // Stops here if the effect could not be created; the field stays null, so the next call
        // tries again.
        if (m_gSpeedLineEff2 == null)
            return;

        if (_isShow)
        {
            m_gSpeedLineEff2.SetActive(true);
            m_gSpeedLineEff2.transform.localPosition = _pos;
        }
        else
        {
            m_gSpeedLineEff2.SetActive(false);
        }
    }

    /// <summary>
    /// Always placed at the camera child's origin; unlike the other speed lines it takes no
    /// position.
    /// </summary>
    public void ShowSpeedLine1Eff(bool _isShow)
    {
        if (m_gSpeedLineEff == null)
        {
            m_gSpeedLineEff = SEHEffectManage.Instance.CreateEffect("EUI_00_01");
            if (m_gSpeedLineEff != null)
            {
                m_gSpeedLineEff.transform.parent = mCameraParent.transform;
                m_gSpeedLineEff.transform.localPosition = Vector3.zero;
                m_gSpeedLineEff.transform.localEulerAngles = Vector3.zero;
            }
        }

        if (m_gSpeedLineEff == null)
            return;

        if (_isShow)
        {
            m_gSpeedLineEff.SetActive(true);
        }
        else
        {
            m_gSpeedLineEff.SetActive(false);
        }
    }

    public void ShowAwardSpaceSpeedLine(bool _isShow)
    {
    }

    public void ResetShake()
    {
        // Stops both channels, including the looping FlySky preset.
        mHangCameraShake.pCameraShakeX.Stop();
        mHangCameraShake.pCameraShakeY.Stop();
    }

    public void SetCameraHeight(float _y = 0)
    { 
        pSmoothFollow.SetMomentWantedHeight();
    }

    /// <summary>
    /// Sets the target only; FixedUpdate eases toward it at rate 3 until within 0.05.
    /// </summary>
    public void SetFOV(float _fov)
    {        
        m_bIsChangeFOV = true;
        m_fFOV = _fov;
    }

    /// <summary>
    /// Applies instantly but leaves any SetFOV or ResetFOV ease active, which keeps pulling toward
    /// its own target.
    /// </summary>
    public void SetFOVNow(float value)
    {
        mCamera.fieldOfView = value;
    }

    public void ResetFOV()
    {
        m_bIsChangeFOV = true;
        m_fFOV = m_fCurFOV;
    }

    public void ColWallShake()
    {
    }
}
