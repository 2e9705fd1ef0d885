/*
 * Turns mouse or touch drags into swipe commands for the player. A button press records a start
 * point and switches straight into Drag. Each later frame, DragMoveLogic measures the offset from
 * that point against a 40-pixel threshold per axis and picks at most one direction. It then
 * forwards that direction as a lane move, jump or roll, unless the active tutorial step on
 * RCGuideManager is waiting for a different direction. After a swipe, tracking stops; if the
 * button is still held 0.3 s later, a new start point is taken so one press can produce several
 * swipes.
 */
using UnityEngine;

public class InputGesture2 : MonoBehaviour
{
    private enum EPointType
    {
        None,
        Down,
        Drag
    }

    private enum EDirectionType
    {
        None,
        Up,
        Down,
        Left,
        Right
    }

    private enum ECheckUpType
    {
        None,
        Check
    }

    private InputGesture2.EDirectionType mEDirectionType;

    private InputGesture2.EPointType mEPointType;

    private InputGesture2.ECheckUpType mECheckUpType;

    private Vector2 mPosCur = Vector2.zero;

    private Vector2 mPosNext = Vector2.zero;

    /// <summary>
    /// Seconds a finished swipe waits before a still-held press re-arms tracking.
    /// </summary>
    private float mTotalTimer = 0.3f;

    /// <summary>
    /// Pixel distance a drag must cover on an axis before it counts along that axis; mHorizontal
    /// plays the same role for x.
    /// </summary>
    private float mVertical = 40f;

    private float mHorizontal = 40f;

    private float mCurHor;

    private float mCurVer;

    private float mCurOffsetX;

    private float mCurOffsetY;

    private bool mIsDown;

    private float mTimer;

    private RCGuideManager mRCGuideManager;

    private UserCtl mPlayer;

    /// <summary>
    /// Down is only a transient: it records the start point and immediately becomes Drag, so
    /// mEPointType is never left at Down.
    /// </summary>
    private void SetStatue(InputGesture2.EPointType type)
    {
        this.mEPointType = type;
        if (type == InputGesture2.EPointType.Down)
        {
            this.mIsDown = true;
            this.mPosCur = Input.mousePosition;
            this.SetStatue(InputGesture2.EPointType.Drag);
        }
    }

    private void SetCheckUpType(InputGesture2.ECheckUpType type)
    {
        this.mECheckUpType = type;
        if (type == InputGesture2.ECheckUpType.None)
        {
            this.mTimer = 0f;
        }
    }

    private void Start()
    {
        this.mRCGuideManager = SingletonNoMono<RCGuideManager>.Instance;
        this.mPlayer = SEHCharacterManager.Instance.pPlayer;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.SetStatue(InputGesture2.EPointType.Down);
            // Cancels any pending re-arm timer from an earlier swipe.
            this.SetCheckUpType(InputGesture2.ECheckUpType.None);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            this.SetStatue(InputGesture2.EPointType.None);
            this.mIsDown = false;
        }
        if (this.mEPointType == InputGesture2.EPointType.Drag)
        {
            this.mPosNext = Input.mousePosition;
            this.DragMoveLogic();
        }
        // Runs only after a recognised swipe; a release before the timer ends clears mIsDown, so
        // the press is not re-armed.
        if (this.mECheckUpType == InputGesture2.ECheckUpType.Check)
        {
            this.mTimer += Time.deltaTime;
            if (this.mTimer >= this.mTotalTimer)
            {
                if (this.mIsDown)
                {
                    this.SetStatue(InputGesture2.EPointType.Down);
                    this.SetCheckUpType(InputGesture2.ECheckUpType.None);
                }
            }
        }
    }

    private void DragMoveLogic()
    {
        this.mCurHor = Mathf.Abs(this.mPosCur.x - this.mPosNext.x);
        this.mCurVer = Mathf.Abs(this.mPosCur.y - this.mPosNext.y);
        this.mCurOffsetX = this.mCurHor - this.mHorizontal;
        this.mCurOffsetY = this.mCurVer - this.mVertical;
        this.mEDirectionType = InputGesture2.EDirectionType.None;
        // Only x passes the threshold, so this is a horizontal swipe. Example: start (100,100),
        // now (150,120) gives offsets 10 and -20, which is Right.
        if (this.mCurOffsetX >= 0f && this.mCurOffsetY < 0f)
        {
            if (this.mPosNext.x > this.mPosCur.x)
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Right;
            }
            else
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Left;
            }
        }
        else if (this.mCurOffsetX < 0f && this.mCurOffsetY >= 0f)
        {
            if (this.mPosNext.y > this.mPosCur.y)
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Up;
            }
            else
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Down;
            }
        }
        else if (this.mCurOffsetX >= 0f && this.mCurOffsetY >= 0f)
        {
            if (this.mCurOffsetX > this.mCurOffsetY)
            {
                if (this.mPosNext.x > this.mPosCur.x)
                {
                    this.mEDirectionType = InputGesture2.EDirectionType.Right;
                }
                else
                {
                    this.mEDirectionType = InputGesture2.EDirectionType.Left;
                }
            }
            else if (this.mPosNext.y > this.mPosCur.y)
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Up;
            }
            else
            {
                this.mEDirectionType = InputGesture2.EDirectionType.Down;
            }
        }
        switch (this.mEDirectionType)
        {
            case InputGesture2.EDirectionType.Left:
                // While a slide tutorial is active, only the direction it asks for reaches the
                // player.
                if (this.mRCGuideManager.pCurGuideType != EGuideType.Left && this.mRCGuideManager.pIsInSlideGuide)
                {
                    break;
                }
                this.mPlayer.CallLMove();
                break;
            case InputGesture2.EDirectionType.Right:
                if (this.mRCGuideManager.pCurGuideType != EGuideType.Right && this.mRCGuideManager.pIsInSlideGuide)
                {
                    break;
                }
                this.mPlayer.CallRMove();
                break;
            case InputGesture2.EDirectionType.Up:
                // Jump is held back during a slide tutorial that is not asking for Up, and during
                // a vertical tutorial that is not asking for BossUp.
                if ((this.mRCGuideManager.pCurGuideType != EGuideType.Up && this.mRCGuideManager.pIsInSlideGuide) || (this.mRCGuideManager.pCurGuideType != EGuideType.BossUp && this.mRCGuideManager.pIsInVerticalGuide))
                {
                    break;
                }
                this.mPlayer.CallJump();
                break;
            case InputGesture2.EDirectionType.Down:
                // Roll always goes through when the tutorial asks for Down; otherwise it is held
                // back during either kind of tutorial.
                if (this.mRCGuideManager.pCurGuideType != EGuideType.Down)
                {
                    if (this.mRCGuideManager.pIsInSlideGuide || this.mRCGuideManager.pIsInVerticalGuide)
                    {
                        break;
                    }
                }
                this.mPlayer.CallRoll();
                break;
        }
        // A swipe is consumed even if the tutorial blocked it, so holding still does not fire it
        // again every frame.
        if (this.mEDirectionType != InputGesture2.EDirectionType.None)
        {
            this.mPosCur = this.mPosNext;
            this.mEPointType = InputGesture2.EPointType.None;
            this.SetCheckUpType(InputGesture2.ECheckUpType.Check);
        }
        // Runs on every Drag frame; a frame with no direction matches none of the tutorial
        // branches.
        this.Guide();
    }

    /// <summary>
    /// Finishes the tutorial step that matches the swipe: it resumes the paused game, clears the
    /// awaited direction and hides the prompts. Only the Right step is marked as finished step 2
    /// and ends the slide tutorial.
    /// </summary>
    private void Guide()
    {
        if (this.mRCGuideManager.IsFinishGuide())
        {
            return;
        }
        if (this.mRCGuideManager.pCurGuideType == EGuideType.Right && this.mEDirectionType == InputGesture2.EDirectionType.Right)
        {
            TimeManager.Instance.GameResume();
            this.mRCGuideManager.pCurGuideType = EGuideType.None;
            this.mRCGuideManager.HideAllSection();
            this.mRCGuideManager.pIsInSlideGuide = false;
            this.mRCGuideManager.SetFinishGuideStep(2);
            this.mRCGuideManager.SlideGuideFinsih();
        }
        else if (this.mRCGuideManager.pCurGuideType == EGuideType.Left && this.mEDirectionType == InputGesture2.EDirectionType.Left)
        {
            TimeManager.Instance.GameResume();
            this.mRCGuideManager.pCurGuideType = EGuideType.None;
            this.mRCGuideManager.HideAllSection();
        }
        else if (this.mRCGuideManager.pCurGuideType == EGuideType.BossUp && this.mEDirectionType == InputGesture2.EDirectionType.Up)
        {
            TimeManager.Instance.GameResume();
            this.mRCGuideManager.pCurGuideType = EGuideType.None;
            this.mRCGuideManager.HideAllSection();
            this.mRCGuideManager.pIsInVerticalGuide = false;
        }
    }
}
