using UnityEngine;
using DorvaRo;

/// <summary>
/// The gaze cross in the middle of the view. It sits on the head, shows the dot the user aims
/// with, and knows the panel under it (CurrentNode), which the controller's OK button clicks.
/// There is one in the scene; Instance is set on Awake.
/// </summary>
public class CenterCross : MonoBehaviour
{
    public static CenterCross Instance;

    /// <summary>
    /// False while a pop-up such as the volume view takes the input: the dot hides and there is
    /// no CurrentNode.
    /// </summary>
    public static bool IsEnable = true;

    /// <summary>
    /// The head the cross belongs to. Views placed in front of the eyes are parented to it.
    /// Unset means the object this component is on.
    /// </summary>
    public Transform head;

    /// <summary>
    /// The visible dot. Unset means there is nothing to show or hide.
    /// </summary>
    public GameObject cross;

    private BFSelectablePanel _currentNode;
    private bool _isVisible = true;

    /// <summary>
    /// The innermost panel that has the focus, or null.
    /// </summary>
    public BFSelectablePanel CurrentNode
    {
        get
        {
            if (!IsEnable)
            {
                return null;
            }
            return _currentNode;
        }
    }

    /// <summary>
    /// The panel under the pointer, as the players ask for it: CurrentNode.
    /// </summary>
    public BFSelectablePanel SelectedNode
    {
        get { return CurrentNode; }
    }

    /// <summary>
    /// A new cross starts enabled.
    /// </summary>
    void Awake()
    {
        Instance = this;
        IsEnable = true;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        UpdateCross();
    }

    public Transform GetHead()
    {
        if (head != null)
        {
            return head;
        }
        return transform;
    }

    /// <summary>
    /// Shows or hides the dot. IsEnable false hides it as well.
    /// </summary>
    public void SetVisible(bool visible)
    {
        _isVisible = visible;
        UpdateCross();
    }

    /// <summary>
    /// A panel got the focus. The pointer enters a panel and then the panels around it, so an
    /// outer panel does not replace a focused panel inside it.
    /// </summary>
    public void OnNodeFocus(BFSelectablePanel node)
    {
        if (_currentNode != null && _currentNode != node && _currentNode.isSelected && IsInside(_currentNode, node))
        {
            return;
        }
        _currentNode = node;
    }

    /// <summary>
    /// A panel lost the focus. When it was the current one, the nearest panel around it that
    /// still has the focus becomes current.
    /// </summary>
    public void OnNodeLostFocus(BFSelectablePanel node)
    {
        if (_currentNode != node)
        {
            return;
        }
        _currentNode = null;
        if (node == null)
        {
            return;
        }
        Transform parent = node.transform.parent;
        while (parent != null)
        {
            BFSelectablePanel panel = parent.GetComponent<BFSelectablePanel>();
            if (panel != null && panel.isSelected)
            {
                _currentNode = panel;
                return;
            }
            parent = parent.parent;
        }
    }

    /// <summary>
    /// True when inner lies under outer in the hierarchy.
    /// </summary>
    private bool IsInside(BFSelectablePanel inner, BFSelectablePanel outer)
    {
        Transform parent = inner.transform.parent;
        while (parent != null)
        {
            if (parent == outer.transform)
            {
                return true;
            }
            parent = parent.parent;
        }
        return false;
    }

    private void UpdateCross()
    {
        if (cross == null)
        {
            return;
        }
        bool show = _isVisible && IsEnable;
        if (cross.activeSelf != show)
        {
            cross.SetActive(show);
        }
    }
}
