using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UGUI.Tween;

namespace UGUI
{
    /// <summary>
    /// Moves a value from "from" to "to" over duration seconds of real time (after delay seconds)
    /// while the component is enabled, so enabling it plays it, also while the game is paused (the
    /// pause box and the guide animate over the stopped game). A tween of style Once disables
    /// itself at the end and then calls its finished handlers; Loop starts over and PingPong turns
    /// back at each end, and neither finishes.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public enum Style
        {
            Once,
            Loop,
            PingPong,
        }

        public Style style = Style.Once;
        public float delay = 0f;
        public float duration = 1f;

        // Position along the tween, 0 at "from" and 1 at "to".
        private float mFactor = 0f;
        // +1 plays toward "to", -1 back toward "from".
        private float mSign = 1f;
        private bool mStarted = false;
        private float mDelayLeft = 0f;
        private List<UnityAction<UITweenerBase>> mOnFinished = new List<UnityAction<UITweenerBase>>();

        private void Update()
        {
            float delta = Time.unscaledDeltaTime;
            if (!mStarted)
            {
                mStarted = true;
                mDelayLeft = delay;
            }
            if (mDelayLeft > 0f)
            {
                mDelayLeft -= delta;
                if (mDelayLeft > 0f)
                {
                    return;
                }
                // Only the time past the delay moves the tween.
                delta = -mDelayLeft;
            }

            mFactor += (duration > 0f ? delta / duration : 1f) * mSign;

            if (style == Style.Loop)
            {
                if (mFactor > 1f || mFactor < 0f)
                {
                    mFactor -= Mathf.Floor(mFactor);
                }
            }
            else if (style == Style.PingPong)
            {
                if (mFactor > 1f)
                {
                    mFactor = 2f - mFactor;
                    mSign = -mSign;
                }
                else if (mFactor < 0f)
                {
                    mFactor = -mFactor;
                    mSign = -mSign;
                }
            }

            if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
            {
                mFactor = Mathf.Clamp01(mFactor);
                OnUpdate(mFactor);
                enabled = false;
                // Handlers may add or remove handlers, so they run from a copy.
                List<UnityAction<UITweenerBase>> calls = new List<UnityAction<UITweenerBase>>(mOnFinished);
                for (int i = 0; i < calls.Count; i++)
                {
                    calls[i](this);
                }
            }
            else
            {
                OnUpdate(mFactor);
            }
        }

        private void OnDisable()
        {
            mStarted = false;
        }

        /// <summary>
        /// Puts the target back where the current direction starts and waits the delay again.
        /// </summary>
        public void ResetToBeginning()
        {
            mStarted = false;
            mFactor = mSign < 0f ? 1f : 0f;
            OnUpdate(mFactor);
        }

        public void PlayForward()
        {
            Play(Direction.Forward);
        }

        public void PlayReverse()
        {
            Play(Direction.Reverse);
        }

        /// <summary>
        /// Plays on from the current point toward "to" (Forward) or "from" (Reverse); Toggle turns
        /// the direction round and Stop halts the tween where it is.
        /// </summary>
        public void Play(Direction direction)
        {
            if (direction == Direction.Stop)
            {
                enabled = false;
                return;
            }
            if (direction == Direction.Toggle)
            {
                mSign = -mSign;
            }
            else
            {
                mSign = (float)(int)direction;
            }
            enabled = true;
        }

        public void AddOnFinished(UnityAction<UITweenerBase> call)
        {
            mOnFinished.Add(call);
        }

        public void RemoveAllOnFinished()
        {
            mOnFinished.Clear();
        }

        /// <summary>
        /// Applies the tween to its target at factor (0 = from, 1 = to).
        /// </summary>
        protected abstract void OnUpdate(float factor);
    }
}
