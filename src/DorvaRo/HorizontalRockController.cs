using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Moves the focus along a row of panels when the joystick is rocked left or right: the
    /// panel left or right of the focused one gets the focus, as if the gaze had moved onto it,
    /// so the OK button then clicks it. The row is items in order; the ends do not wrap. Only an
    /// enabled one is Instance, so the row works only while it is on screen.
    /// </summary>
    public class HorizontalRockController : MonoBehaviour
    {
        public static HorizontalRockController Instance;

        public List<BFSelectablePanel> items = new List<BFSelectablePanel>();

        void OnEnable()
        {
            Instance = this;
        }

        void OnDisable()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void ToLeft()
        {
            Move(-1);
        }

        public void ToRight()
        {
            Move(1);
        }

        /// <summary>
        /// With no panel of the row focused, the first (right) or last (left) one gets the focus.
        /// Hidden panels are skipped.
        /// </summary>
        private void Move(int step)
        {
            int current = -1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && items[i].isSelected)
                {
                    current = i;
                    break;
                }
            }

            int next = current;
            if (current < 0)
            {
                next = step > 0 ? -1 : items.Count;
            }
            do
            {
                next += step;
            }
            while (next >= 0 && next < items.Count && (items[next] == null || !items[next].gameObject.activeInHierarchy));

            if (next < 0 || next >= items.Count)
            {
                return;
            }
            if (current >= 0)
            {
                items[current].OnPointerExit(null);
            }
            items[next].OnPointerEnter(null);
        }
    }
}
