using DorvaRo;
using UnityEngine;
using UnityEngine.UI;

namespace AlvoMex
{
    /// <summary>
    /// An entry of a player's settings list: its button's click applies the entry (Show), Param
    /// names what it applies. SelectItemButton shows it as the chosen entry of its list.
    /// </summary>
    public class PopItem : MonoBehaviour
    {
        public string Param;

        protected virtual void Start()
        {
            OnLoad();
            GetComponent<BFButton>().onClick = Show;
        }

        protected virtual void OnLoad()
        {
        }

        protected virtual void Show()
        {
            SelectItemButton();
        }

        public void SelectItemButton()
        {
            foreach (BFButton item in transform.parent.GetComponentsInChildren<BFButton>())
            {
                item.SetNormal();
            }
            GetComponent<BFButton>().SetSelectable();
        }
    }
}
