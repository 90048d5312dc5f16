using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Look of a selectable panel for each state. BFSelectablePanel sets the state of every one
    /// on its object: Hover shows hoverObj and hides normalObj, Normal the other way round.
    /// </summary>
    public class BFBaseHoverState : MonoBehaviour
    {
        public GameObject normalObj;
        public GameObject hoverObj;

        public virtual void SetState(SelectabelStateType type)
        {
            bool isHover = type == SelectabelStateType.Hover;
            if (normalObj != null)
            {
                normalObj.SetActive(!isHover);
            }
            if (hoverObj != null)
            {
                hoverObj.SetActive(isHover);
            }
        }
    }
}
