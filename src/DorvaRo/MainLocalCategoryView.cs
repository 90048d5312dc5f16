/*
 * Drives the local category bar, which has a refresh button and three sort buttons, one shown as
 * selected. Clicking a sort button goes through the SelectedSort setter. The setter stores the
 * key, highlights the mapped button and broadcasts the key as a notification name. Clicking
 * refresh relabels the button and broadcasts LocalRefresh. The static Instance, set in Awake, lets
 * the details view reset the refresh label when data arrives.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
    public class MainLocalCategoryView : BaseView
    {
		public BFButton RefreshBfButton;
		public BFButton sortByTimeBtn;
		public BFButton sortByNameBtn;
		public BFButton sortByLengthBtn;

		private string _selectedSort = "LocalSortByTime";
		private Dictionary<string, BFButton> _sortBtnMap = new Dictionary<string, BFButton>();
		private bool _isFirst = true;
		public enum RefreshState
		{
			刷新 = 1,
			正在刷新,
		}

		public static MainLocalCategoryView Instance=null;

		private string SelectedSort
		{
			set
			{
				selectSort(value);
			}
			get
			{
				return _selectedSort;
			}
		}

		public   void Awake()
		{
			Instance=this;
		}
		/// <summary>
		/// Resets the refresh label and shows or hides all three sort buttons together.
		/// </summary>
		public void Refsh(bool Clickable)
		{
			RefreshBfButton.text.text = RefreshState.刷新.ToString();
			sortByLengthBtn.gameObject.SetActive(Clickable);
			sortByNameBtn.gameObject.SetActive(Clickable);
			sortByTimeBtn.gameObject.SetActive(Clickable);
		}
        public override void ViewBind()
        {
            base.ViewBind();

            RegisterAction(typeof(MainLocalCategoryViewAction).Name);
        }
		/// <summary>
		/// The key is stored even when unknown, but only a key in the map is highlighted and
		/// broadcast. An unknown key leaves every button normal and sends nothing.
		/// </summary>
		private void selectSort(string ss)
		{
			_selectedSort = ss;
			foreach (var item in _sortBtnMap.Values)
			{
				item.SetNormal();
			}
			BFButton btn = null;
			if (_sortBtnMap.TryGetValue(ss, out btn))
			{
				btn.SetSelectable();
				App.Notifier.SendNotification(ss);
			}
		}
		public void OnEnable()
		{
			base.OnEnable();
			// First enable shows the default time sort, which the list already uses, as the map is
			// not built yet and the list's action not yet bound; later enables resend the stored
			// sort so the list re-sorts.
			if(_isFirst)
			{
				sortByTimeBtn.SetSelectable();
				_isFirst =false;
			}
			else 
			{
				selectSort(SelectedSort);
			}
			RefreshBfButton.onClick = () =>
			{
			
				RefreshBfButton.text.text = RefreshState.正在刷新.ToString();
				App.Notifier.SendNotification("LocalRefresh");
			};
            sortByTimeBtn.onClick = () =>
            {
				SelectedSort= "LocalSortByTime";
            };
            sortByNameBtn.onClick = () =>
            {
				SelectedSort= "LocalSortByName";
            };
            sortByLengthBtn.onClick = () =>
            {
				SelectedSort= "LocalSortBySize";
            };
			// OnEnable runs on every enable, so the map is cleared first; adding the same keys
			// again would throw.
			_sortBtnMap.Clear();
			_sortBtnMap.Add("LocalSortByTime", sortByTimeBtn);
			_sortBtnMap.Add("LocalSortByName", sortByNameBtn);
			_sortBtnMap.Add("LocalSortBySize", sortByLengthBtn);
		}
    }
}
