/*
 * One step of the brightness slider. A click on its BFButton passes the integer in the button's
 * child Text to the parent LightController's FreshBrightness.
 */
using System;
using Horizon;
using Horizon.GestureManagement;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 亮度滑块item
    /// </summary>
    public class LightControllerItem : BaseItemView
    {
        protected BFButton _itemButton;
        protected Transform _parentTransform;

        protected override void OnLoad()
        {
            _parentTransform = transform.parent.GetComponent<Transform>();
            _itemButton = transform.GetComponent<BFButton>();
            _itemButton.onClick = new System.Action(() =>
            {

                Show();
            });

        }
        protected override void Show()
        {
            // The parent must carry a LightController, and the button text must parse as an
            // integer.
            _parentTransform.GetComponent<LightController>().FreshBrightness(Convert.ToInt32(_itemButton.GetComponentInChildren<UnityEngine.UI.Text>().text));
        }
    }
}
