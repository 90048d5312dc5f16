/*
 * A market page view whose only own work is registering HomeMarketViewAction when bound; that
 * action drives its content.
 */
using DataInfo;
using UnityEngine;

namespace DorvaRo
{
    public class HomeMarketView : BaseView
    {
        public HomeMarketView()
        {
        }

        #region UGUI system


        public override void ViewBind()
        {
            base.ViewBind();
            //view action apply;
            RegisterAction(typeof(HomeMarketViewAction).Name);
        }
        #endregion
    }
}
