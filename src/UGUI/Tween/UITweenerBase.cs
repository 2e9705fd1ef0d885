using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UGUI
{
    /// <summary>
    /// Moves a value from "from" to "to" over duration seconds of real time while the component is
    /// enabled, so enabling it plays it, also while the game is paused (the pause box and the guide
    /// animate over the stopped game). At the end it disables itself and then calls its finished
    /// handlers.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public float duration = 1f;

        // Position along the tween, 0 at "from" and 1 at "to".
        private float mFactor = 0f;
        private List<UnityAction<UITweenerBase>> mOnFinished = new List<UnityAction<UITweenerBase>>();

        private void Update()
        {
            mFactor += duration > 0f ? Time.unscaledDeltaTime / duration : 1f;

            if (mFactor > 1f)
            {
                mFactor = 1f;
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

        /// <summary>
        /// Puts the target back at "from".
        /// </summary>
        public void ResetToBeginning()
        {
            mFactor = 0f;
            OnUpdate(mFactor);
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
