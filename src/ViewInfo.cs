using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

/// <summary>
/// One entry of the UI manager's view stack: the view's panel, the page it shows
/// (_verticalData, the form the device's launch hierarchy uses), the data of the landscape page
/// for switching versions, and the requests bound to the view, which are sent again, in the order
/// bound, whenever the view comes back to the top. An entry without a panel stands for a level
/// that is opened only when Back reaches it.
/// </summary>
public class ViewInfo
{
    /// <summary>
    /// A request bound to the view: the notification and the data it is sent with.
    /// </summary>
    public class BindRequest
    {
        public string notificationName;
        public object data;
        public bool isOpenRequest;
        public bool isRefresh;
    }

    private static int _nextViewId = 1;

    public int viewId { get; private set; }
    public string viewName { get; set; }
    public GameObject viewPanel { get; set; }
    public bool isPopup { get; set; }
    public VerticalVersionData _verticalData;

    private List<BindRequest> _bindRequests = new List<BindRequest>();
    private HorizonalVersionData _horizonalVersionData = new HorizonalVersionData();

    public ViewInfo()
    {
        viewId = _nextViewId++;
    }

    public List<BindRequest> BindRequests
    {
        get { return _bindRequests; }
    }

    public HorizonalVersionData HorizonalVersionData
    {
        get { return _horizonalVersionData; }
    }

    /// <summary>
    /// Binds data to a notification of this view; a later bind of the same notification replaces
    /// it. A VerticalVersionData becomes the page the view shows.
    /// </summary>
    public void SetBindRequestData(object data, string notificationName, bool isOpenRequest, bool isRefresh = false)
    {
        if (data is VerticalVersionData)
        {
            _verticalData = (VerticalVersionData)data;
        }
        BindRequest request = _bindRequests.Find(r => r.notificationName == notificationName);
        if (request == null)
        {
            request = new BindRequest();
            request.notificationName = notificationName;
            _bindRequests.Add(request);
        }
        request.data = data;
        request.isOpenRequest = isOpenRequest;
        request.isRefresh = isRefresh;
    }

    /// <summary>
    /// Records the page the view shows: its type, sub-type and URLs, then optionally the current
    /// nav id and the header's nav id.
    /// </summary>
    public void SetBindRequestData(object type, object subType, object url, params object[] navIds)
    {
        VerticalData.type = (string)type;
        VerticalData.subType = (string)subType;
        VerticalData.landscapeUrlBean = url as CommonNavItemUrlVO;
        if (navIds != null && navIds.Length > 0 && navIds[0] != null)
        {
            SetCurrentNavId((string)navIds[0]);
        }
        if (navIds != null && navIds.Length > 1 && navIds[1] != null)
        {
            SetHeadNavData((string)navIds[1]);
        }
    }

    public void SetCurrentNavId(string navId)
    {
        VerticalData.currentNavId = navId;
    }

    public void SetHeadNavData(string headNavId)
    {
        VerticalVersionHeadData headData = new VerticalVersionHeadData();
        headData.currentNavId = headNavId;
        headData.headUrl = SysDef.START_DEFAULT_URL;
        VerticalData.headData = headData;
    }

    public void SetSubType(string subType)
    {
        VerticalData.subType = subType;
    }

    public void SetCurrentPageIndex(int pageIndex)
    {
        VerticalData.currentPage = pageIndex;
    }

    public void SetHorizonalVersionData(int type, int subType, string url = "", string title = "", string resId = "", JumpAdditionalData jaData = null)
    {
        _horizonalVersionData.type = type.ToString();
        _horizonalVersionData.subType = subType.ToString();
        _horizonalVersionData.url = url;
        _horizonalVersionData.title = title;
        _horizonalVersionData.resId = resId;
        _horizonalVersionData.jaData = jaData;
    }

    public void SetHorizonalVersionAdditionalData(JumpAdditionalData jaData)
    {
        _horizonalVersionData.jaData = jaData;
    }

    private VerticalVersionData VerticalData
    {
        get
        {
            if (_verticalData == null)
            {
                _verticalData = new VerticalVersionData();
            }
            return _verticalData;
        }
    }
}
