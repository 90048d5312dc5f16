/*
 * Full-size picture pop-up that steps through a list of image URLs. SetContents shows the picture
 * at the given index and shows or hides the left and right arrows at the ends. It wires the arrows
 * to move the index and load the next picture. Both arrow handlers share the index parameter
 * captured by their closures, so each click moves the position the other arrow starts from.
 */
using Horizon;
using UnityEngine;
using System.Collections.Generic;

public class TopicPopView : BaseView
{
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(TopicPopViewAction).Name);
    }

    public void SetContents(List<string> urlList, int index)
    {
        // index must lie within urlList.
        AddTexture("BigDetailIcon", gameObject, urlList[index]);

        var left = GetChild("LeftBtn", gameObject);
        var right = GetChild("RightBtn", gameObject);

        // Both arrows are shown first, then the one at an end is hidden. With 3 pictures and index
        // 2, left stays visible and right is hidden; with one picture both are hidden.
        CheckIsActive(left);
        CheckIsActive(right);

        if (index == 0)
        {
            left.SetActive(false);
        }
        if (index == urlList.Count - 1)
        {
            right.SetActive(false);
        }
        
        SetBtnClickMethod("LeftBtn", gameObject, () =>
        {
            // Example: with 3 pictures at index 1, Left loads picture 0, shows Right and hides
            // Left.
            if (index > 0)
            {
                index--;
                AddTexture("BigDetailIcon", gameObject, urlList[index]);
                CheckIsActive(right);
                if (index == 0)
                {
                    left.SetActive(false);
                }
            }
        });

        SetBtnClickMethod("RightBtn", gameObject, () =>
        {
            // Bounds are checked again, so a click at an end does nothing.
            if (index < urlList.Count - 1)
            {
                index++;
                AddTexture("BigDetailIcon", gameObject, urlList[index]);
                CheckIsActive(left);
                if (index == urlList.Count - 1)
                {
                    right.SetActive(false);
                }
            }
        });

        SetBtnClickMethod("CloseBtn", gameObject, () =>
        {
            App.UIMgr.ClosePopup();
        });
    }

    /// <summary>
    /// Activates the object only when it is inactive itself.
    /// </summary>
    private void CheckIsActive(GameObject obj)
    {
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }
}
