/*
 * View that, on binding, registers UserInformationViewAction by its type name and adds nothing
 * else.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RallaNia;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(UserInformationViewAction).Name);
        }
    }
}
