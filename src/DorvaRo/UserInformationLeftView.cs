/*
 * Shows the logged-in user's nickname and icon when the view opens, or clears them when no user is
 * logged in. ViewBind registers the paired action by its type name. OnOpen runs the base open
 * first, then SetContent reads the user service.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RallaNia;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationLeftView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof (UserInformationLeftViewAction).Name);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            SetContent();
        }

        public override void OnClose()
        {
            base.OnClose();
        }

        private void SetContent()
        {
            if (Services.UserService.CheckUserLogin())
            {
                UserAccountData data = Services.UserService.GetUserAccountData();

                SetLabel(this.gameObject, "Text", data.nickName);
                // The icon child is made visible before its texture is set from the account's
                // logoUrl.
                GameObject icon = GetChild("icon");
                icon.SetActive(true);
                AddTexture("icon", this.gameObject, data.logoUrl);
            }
            else
            {
                // When logged out, the label becomes an empty string and the icon object is only
                // hidden, not given a new texture.
                SetLabel(this.gameObject, "Text", string.Empty);
                GameObject icon = GetChild("icon");
                icon.SetActive(false);
            }
        }
    }
}
