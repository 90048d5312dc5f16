/*
 * View that registers HomeLocalViewAction when bound; its open-animation hook only calls the base
 * implementation.
 */
using UnityEngine;

namespace DorvaRo
{
    public class HomeLocalView : BaseView
    {
        public HomeLocalView() : base() { }
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(HomeLocalViewAction).Name);
        }

        public override void OnOpenAnimStart()
        {
            base.OnOpenAnimStart();
        }
    }
}
