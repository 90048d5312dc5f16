/*
 * Collects the ChangeItem children and selects the first one, both in Start and on every enable;
 * on first activation Unity calls OnEnable before Start, so the first item is selected twice.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class ChangeComponent : PopComponent
    {
        private List<ChangeItem> _changeList;

        protected override void Start()
        {
            _changeList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());
            _changeList[0].SelectItemButton();
        }
        void OnEnable()
        {
            _changeList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());
            _changeList[0].SelectItemButton();
        }
    }
}
