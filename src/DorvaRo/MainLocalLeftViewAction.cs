/*
 * Turns "LocalViewInitLeftByType" into a tab selection on MainLocalLeftView. The payload holds a
 * subtype string and an int page number. The page is raised to at least 1, the subtype is mapped
 * to a focus index from 0 to 3, and InitLocalBtn runs as a coroutine on App.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DorvaRo
{
    public class MainLocalLeftViewAction : BaseViewAction
    {
        MainLocalLeftView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            // _view is taken from ViewComponent on every notification.
            _view = (MainLocalLeftView)ViewComponent;
            switch (notification.Name)
            {
                case "LocalViewInitLeftByType":
                    string type = (string)((object[])notification.Data)[0];
                    int pageNumber = (int)((object[])notification.Data)[1];
                    // For example, a page of 0 or -3 becomes 1.
                    if (pageNumber < 1)
                    {
                        pageNumber = 1;
                    }
                    int subType;
                    // Non-numeric text such as "abc" falls back to the local subtype, and an
                    // unknown numeric subtype also ends at focus 0 below.
                    if (!int.TryParse(type, out subType))
                    {
                        subType = (int)GlobalContentSubtype.UserOwnLocal;
                    }
                    if (subType == (int)GlobalContentSubtype.UserOwnLocal)
                    {
                        // The coroutine is started on App.Instance rather than on the view.
                        App.Instance.StartCoroutine(_view.InitLocalBtn(0,pageNumber));
                    }
                    else if (subType == (int)GlobalContentSubtype.UserOwnLocal_Downloading)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(1, pageNumber));
                    }
                    else if (subType == (int)GlobalContentSubtype.UserOwnLocal_Download)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(2, pageNumber));
                    }
                    else if (subType == (int)GlobalContentSubtype.ComputerFeiping)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(3, pageNumber));
                    }
                    else
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(0, pageNumber));
                    }
                    break;
                default:
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<String> eventNameList = new List<String>();
            eventNameList.Add("LocalViewInitLeftByType");
            return eventNameList;
        }
        #endregion
    }
}
