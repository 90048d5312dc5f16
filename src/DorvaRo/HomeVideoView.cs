/*
 * Binds the home video view to its notification action on setup.
 */
using UnityEngine;

namespace DorvaRo
{
    public class HomeVideoView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(HomeVideoViewAction).Name);

        }
    }
}
