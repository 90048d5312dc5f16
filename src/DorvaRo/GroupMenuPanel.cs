using System;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// A numbered episode list: one button per episode, made from template under list. A click
    /// chooses the button and gives its number, from 1, to the menu's callback.
    /// </summary>
    public class GroupMenuPanel : MonoBehaviour
    {
        public BFButton template;
        public Transform list;

        public void SetNumericMenu(int count, Action<object> callback)
        {
            Clear();
            for (int i = 1; i <= count; i++)
            {
                BFButton button = Instantiate(template.gameObject, list).GetComponent<BFButton>();
                button.name = "set" + i;
                button.gameObject.SetActive(true);
                button.text.text = i.ToString();
                int number = i;
                button.onClick = () =>
                {
                    SetMenuSelect(number);
                    callback(number);
                };
            }
        }

        /// <summary>
        /// Shows the episode of that number as the chosen one.
        /// </summary>
        public void SetMenuSelect(int number)
        {
            for (int i = 0; i < list.childCount; i++)
            {
                BFButton button = list.GetChild(i).GetComponent<BFButton>();
                if (i + 1 == number)
                {
                    button.SetSelectable();
                }
                else
                {
                    button.SetNormal();
                }
            }
        }

        public void Clear()
        {
            while (list.childCount > 0)
            {
                DestroyImmediate(list.GetChild(0).gameObject);
            }
        }
    }
}
