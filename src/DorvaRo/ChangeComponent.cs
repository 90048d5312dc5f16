using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// Picks the first child item whenever the panel starts or is re-enabled; with no ChangeItem
    /// children, indexing [0] throws.
    /// </summary>
    public class ChangeComponent : PopComponent
    {
        private List<ChangeItem> _definitionList;

        protected override void Start()
        {
            _definitionList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());
            _definitionList[0].SelectItemButton();
        }
        void OnEnable()
        {
            _definitionList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());
            _definitionList[0].SelectItemButton();
        }
    }
}
