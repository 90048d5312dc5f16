/*
 * Relays two notifications to ListCategoryView: one fills the left list from a CommonNavItemVO and
 * an optional int nav id, the other hides the list.
 */
using System.Collections.Generic;
using UnityEngine;
using BFWeb;
using Horizon.XLua;
using Horizon.UI.Web;


namespace DorvaRo
{
	/// <summary>
	/// Implement the behaviors for ListCategoryView
	/// </summary>
	public class ListCategoryViewAction : BaseViewAction
	{

		private ListCategoryView _view;

		public override void HandleNotification( NotificationData notification )
		{
			// Refreshed whenever a view component is present; otherwise the last cached view is
			// kept.
			if(ViewComponent != null) 
			{
				_view = (ListCategoryView)ViewComponent;
			}

			switch( notification.Name ) {
                case "CallLeftListCategoryProxyBack":
                    CommonNavItemVO vo = (CommonNavItemVO)((object[])notification.Data)[0];
                    int currentId = 0;
                    if (((object[])notification.Data).Length>1)
                    {
                        // The second element must be a boxed int; without it currentId stays 0,
                        // which makes the view select its first button.
                        currentId=(int)((object[])notification.Data)[1];
                    }
                    _view.SetItemContent(vo.data.left_nav, currentId);
                    break;
                case "SetLeftListCategoryDisable":
                    _view.SetLeftViewDiabale();
                break;
			}
		}

		public override List<string> ListNotificationString()
		{
			List<string> list = new List<string>();
			list.Add("CallLeftListCategoryProxyBack");
            list.Add("SetLeftListCategoryDisable");
			return list;
		}

	}


}
