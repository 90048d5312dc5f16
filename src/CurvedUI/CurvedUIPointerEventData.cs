using UnityEngine;
using UnityEngine.EventSystems;

namespace CurvedUI {
  /// <summary>
  /// Pointer event data that also carries a controller object and a touchpad axis.
  /// </summary>
  public class CurvedUIPointerEventData : PointerEventData  {

    public enum ControllerType {
      NONE = -1,
      VIVE = 0
    }

    public GameObject Controller;
    ///<summary>
    ///Used for Vive and Oculus to standarize touchpad input (user may have touched the pad and might be dragging his finger)
    ///</summary>
    public Vector2 TouchPadAxis = Vector2.zero;

    /// <summary>
    /// PointerEventData needs the event system it belongs to.
    /// </summary>
    public CurvedUIPointerEventData(EventSystem eventSystem): base(eventSystem) {
    }
     
  }
}
