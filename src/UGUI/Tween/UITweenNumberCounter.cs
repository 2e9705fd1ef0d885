using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Counts the number shown by the node's Text from "from" to "to". Interval actions fire once
    /// each, with true, when the count reaches their number.
    /// </summary>
    public class UITweenNumberCounter : UITweenerBase
    {
        public uint from;
        public uint to;

        private List<KeyValuePair<int, Action<bool>>> mIntervalActions = new List<KeyValuePair<int, Action<bool>>>();

        /// <summary>
        /// Counts go's text from the number it shows now up to value over duration seconds.
        /// </summary>
        public static UITweenNumberCounter Begin(GameObject go, float duration, uint value)
        {
            UITweenNumberCounter counter = go.GetComponent<UITweenNumberCounter>();
            if (counter == null)
            {
                counter = go.AddComponent<UITweenNumberCounter>();
            }
            uint current;
            // A text that is not a number counts from 0.
            uint.TryParse(go.GetComponent<Text>().text, out current);
            counter.from = current;
            counter.to = value;
            counter.duration = duration;
            counter.mIntervalActions.Clear();
            counter.enabled = true;
            counter.ResetToBeginning();
            return counter;
        }

        /// <summary>
        /// Adds actions keyed by the number at which each fires.
        /// </summary>
        public void SetIntervalAction(Dictionary<int, Action<bool>> actions)
        {
            foreach (KeyValuePair<int, Action<bool>> item in actions)
            {
                mIntervalActions.Add(item);
            }
        }

        protected override void OnUpdate(float factor)
        {
            uint value = (uint)Math.Round(from + ((double)to - from) * factor);
            GetComponent<Text>().text = value.ToString();

            for (int i = 0; i < mIntervalActions.Count; i++)
            {
                if (value >= mIntervalActions[i].Key)
                {
                    Action<bool> action = mIntervalActions[i].Value;
                    mIntervalActions.RemoveAt(i);
                    i--;
                    action(true);
                }
            }
        }
    }
}
