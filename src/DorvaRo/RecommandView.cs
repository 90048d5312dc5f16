/*
 * Registers RecommandViewAction when the recommendation view is bound.
 */
using UnityEngine;

namespace DorvaRo
{
	public class RecommandView : BaseView
	{
		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction(typeof(RecommandViewAction).Name);
			
		}
	}
}
