using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Opens and closes the views. Page views form a stack under the canvas's ViewRoot: opening one
    /// hides the one below, closing one shows the one below again and re-sends its bound requests.
    /// Popups stack above the pages under PopupRoot. Persistent views (the header, the keypad…)
    /// are made once under PersistentRoot and shown or hidden. A view's layout is
    /// Resources/UI/NAME; the view kind comes from the layout's root view.
    /// </summary>
    public class UIManager
    {
        public enum VIEW_TYPE
        {
            VIEW,
            POPUP,
            PERSISTENT,
        }

        public const string UI_PATH = "UI/";
        public const string CONFIRMATION_VIEW = "ConfirmationView";

        private List<ViewInfo> _viewStack = new List<ViewInfo>();
        private List<ViewInfo> _popupStack = new List<ViewInfo>();
        private Dictionary<string, GameObject> _persistentViews = new Dictionary<string, GameObject>();
        private Transform _viewRoot;
        private Transform _popupRoot;
        private Transform _persistentRoot;

        public UIManager(GameObject canvas)
        {
            _viewRoot = canvas.transform.Find("ViewRoot");
            _popupRoot = canvas.transform.Find("PopupRoot");
            _persistentRoot = canvas.transform.Find("PersistentRoot");
        }

        public bool HasPopupOpen
        {
            get { return _popupStack.Count > 0; }
        }

        public ViewInfo OpenView(string name)
        {
            return OpenView(name, null, false, false);
        }

        /// <summary>
        /// Opens a page view on top of the stack. A view whose layout says PERSISTENT is shown as
        /// a persistent view instead and is not stacked.
        /// </summary>
        public ViewInfo OpenView(string name, object data, bool isAnimShow, bool isShowBlock)
        {
            string viewName = ViewName(name);
            GameObject template = Resources.Load<GameObject>(UI_PATH + viewName);
            BaseView rootView = template.GetComponent<BaseView>();
            if (rootView != null && rootView.viewType == VIEW_TYPE.PERSISTENT)
            {
                ViewInfo persistentInfo = new ViewInfo();
                persistentInfo.viewName = viewName;
                persistentInfo.viewPanel = ShowPersistentView(viewName);
                return persistentInfo;
            }
            ViewInfo top = GetTopStackView();
            if (top != null && top.viewPanel != null)
            {
                top.viewPanel.SetActive(false);
            }
            ViewInfo info = new ViewInfo();
            info.viewName = viewName;
            _viewStack.Add(info);
            info.viewPanel = CreatePanel(template, _viewRoot, info, isAnimShow, isShowBlock);
            return info;
        }

        public ViewInfo OpenPopup(string name)
        {
            return OpenPopup(name, null, false, false);
        }

        public ViewInfo OpenPopup(string name, object data, bool isAnimShow, bool isShowBlock)
        {
            string viewName = ViewName(name);
            ViewInfo info = new ViewInfo();
            info.viewName = viewName;
            info.isPopup = true;
            _popupStack.Add(info);
            info.viewPanel = CreatePanel(Resources.Load<GameObject>(UI_PATH + viewName), _popupRoot, info, isAnimShow, isShowBlock);
            return info;
        }

        /// <summary>
        /// Shows the confirmation popup; callback gets the button that closed it.
        /// </summary>
        public GameObject ShowConfirmationOkCancel(string title, string content, bool isAnimShow, BasePopupView.PopupView_Type type, string okText, string cancelText, Action<BasePopupView.CALLBACK_BUTTON, object> callback = null, bool isCountDown = false, int countDownSeconds = 0)
        {
            ViewInfo info = OpenPopup(CONFIRMATION_VIEW, null, isAnimShow, false);
            info.viewPanel.GetComponent<BasePopupView>().SetContent(title, content, type, okText, cancelText, callback, isCountDown ? countDownSeconds : 0);
            return info.viewPanel;
        }

        /// <summary>
        /// The confirmation popup moved depth units along z, in front of what is open for a
        /// negative depth.
        /// </summary>
        public GameObject ShowConfirmationOkCancel(string title, string content, bool isAnimShow, BasePopupView.PopupView_Type type, string okText, string cancelText, Action<BasePopupView.CALLBACK_BUTTON, object> callback, int depth)
        {
            GameObject panel = ShowConfirmationOkCancel(title, content, isAnimShow, type, okText, cancelText, callback);
            Vector3 position = panel.transform.localPosition;
            panel.transform.localPosition = new Vector3(position.x, position.y, depth);
            return panel;
        }

        /// <summary>
        /// Closes the top page view and brings back the one below it.
        /// </summary>
        public void CloseView()
        {
            if (_viewStack.Count == 0)
            {
                return;
            }
            DestroyInfo(_viewStack[_viewStack.Count - 1]);
            _viewStack.RemoveAt(_viewStack.Count - 1);
            BringBackTop();
        }

        /// <summary>
        /// Closes the shown top view of the kind without showing the one below, for a view that
        /// replaces it at once. A stacked level that was never opened stays.
        /// </summary>
        public void CloseViewWithoutOpen(VIEW_TYPE type)
        {
            List<ViewInfo> stack = type == VIEW_TYPE.POPUP ? _popupStack : _viewStack;
            if (stack.Count == 0 || stack[stack.Count - 1].viewPanel == null)
            {
                return;
            }
            DestroyInfo(stack[stack.Count - 1]);
            stack.RemoveAt(stack.Count - 1);
        }

        public void CloseAllViews()
        {
            foreach (ViewInfo info in _viewStack)
            {
                DestroyInfo(info);
            }
            _viewStack.Clear();
        }

        public void ClosePopup()
        {
            if (_popupStack.Count > 0)
            {
                ClosePopup(_popupStack[_popupStack.Count - 1].viewPanel);
            }
        }

        public void ClosePopup(GameObject panel)
        {
            ViewInfo info = _popupStack.Find(p => p.viewPanel == panel);
            if (info != null)
            {
                DestroyInfo(info);
                _popupStack.Remove(info);
            }
        }

        public void CloseAllPopups()
        {
            foreach (ViewInfo info in _popupStack)
            {
                DestroyInfo(info);
            }
            _popupStack.Clear();
        }

        /// <summary>
        /// Shows the persistent view, making it on first use, and gives its object.
        /// </summary>
        public GameObject ShowPersistentView(string name)
        {
            GameObject view;
            if (!_persistentViews.TryGetValue(name, out view) || view == null)
            {
                view = CreatePanel(Resources.Load<GameObject>(UI_PATH + name), _persistentRoot, null, false, false);
                _persistentViews[name] = view;
                return view;
            }
            view.SetActive(true);
            foreach (BaseView baseView in view.GetComponentsInChildren<BaseView>(true))
            {
                baseView.ReOpen();
            }
            return view;
        }

        public void HidePersistentView(string name)
        {
            GameObject view;
            if (_persistentViews.TryGetValue(name, out view) && view != null)
            {
                view.SetActive(false);
            }
        }

        /// <summary>
        /// Within the top page view, shows the section named show and hides the others.
        /// </summary>
        public void ShowMutexSectionView(string show, string hide1, string hide2)
        {
            ViewInfo top = GetTopStackView();
            if (top == null || top.viewPanel == null)
            {
                return;
            }
            Horizon.Util.SetActiveRecursive(top.viewPanel, hide1, false);
            Horizon.Util.SetActiveRecursive(top.viewPanel, hide2, false);
            Horizon.Util.SetActiveRecursive(top.viewPanel, show, true);
        }

        /// <summary>
        /// True when the named view is the page on top of the stack, an open popup or a shown
        /// persistent view.
        /// </summary>
        public bool IsViewShow(string name)
        {
            ViewInfo top = GetTopStackView();
            if (top != null && top.viewName == name && top.viewPanel != null && top.viewPanel.activeSelf)
            {
                return true;
            }
            if (_popupStack.Exists(p => p.viewName == name))
            {
                return true;
            }
            GameObject view;
            return _persistentViews.TryGetValue(name, out view) && view != null && view.activeSelf;
        }

        public ViewInfo GetTopStackView()
        {
            return _viewStack.Count > 0 ? _viewStack[_viewStack.Count - 1] : null;
        }

        public int GetTopViewId()
        {
            ViewInfo top = GetTopStackView();
            return top != null ? top.viewId : 0;
        }

        /// <summary>
        /// Puts a level on the stack without opening it; Back opens it by its bound requests.
        /// </summary>
        public void AddStackViewInfo(ViewInfo info)
        {
            _viewStack.Add(info);
        }

        public HorizonalVersionData GetHorizonalVersionData()
        {
            ViewInfo top = GetTopStackView();
            return top != null ? top.HorizonalVersionData : null;
        }

        /// <summary>
        /// Shows the top page again and re-sends its bound requests. A level that was stacked
        /// without a panel leaves the stack and is opened by its requests.
        /// </summary>
        private void BringBackTop()
        {
            ViewInfo top = GetTopStackView();
            if (top == null)
            {
                return;
            }
            if (top.viewPanel == null)
            {
                _viewStack.Remove(top);
            }
            else
            {
                top.viewPanel.SetActive(true);
                foreach (BaseView view in top.viewPanel.GetComponentsInChildren<BaseView>(true))
                {
                    view.ReOpen();
                }
            }
            foreach (ViewInfo.BindRequest request in top.BindRequests.ToArray())
            {
                App.Notifier.SendNotification(request.notificationName, new object[] { request.data });
            }
        }

        private GameObject CreatePanel(GameObject template, Transform parent, ViewInfo info, bool isAnimShow, bool isShowBlock)
        {
            GameObject panel = UnityEngine.Object.Instantiate(template, parent);
            panel.name = template.name;
            foreach (BaseView view in panel.GetComponentsInChildren<BaseView>(true))
            {
                view.CurrentViewOnfo = info;
                view.Init(isAnimShow, isShowBlock, null);
            }
            return panel;
        }

        private void DestroyInfo(ViewInfo info)
        {
            if (info.viewPanel == null)
            {
                return;
            }
            foreach (BaseView view in info.viewPanel.GetComponentsInChildren<BaseView>(true))
            {
                view.OnCloseAnimStart();
                view.OnClose();
            }
            UnityEngine.Object.Destroy(info.viewPanel);
            info.viewPanel = null;
        }

        private static string ViewName(string name)
        {
            return name.EndsWith(".prefab") ? name.Substring(0, name.Length - ".prefab".Length) : name;
        }
    }
}
