/*
 * Shows unzip progress as a percentage in the child ProgressText. Start runs only once, guarded by
 * isStart, and UpdateProgress calls it first so the text can be set before Unity has started the
 * component.
 */
using System;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

public class LoadingView : BaseView
{
    private Text _ProgressText;
    private bool isStart = false;
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(LoadingViewAction).Name);
    }

    public void Start()
    {
        if (isStart)
        {
            return;
        }
        isStart = true;

        _ProgressText = Util.GetObjectExactMatch(gameObject, "ProgressText").GetComponent<Text>();
    }

    public void UpdateProgress(float progress)
    {
        Start();
        // Progress is a 0–1 fraction; for example, 0.456 shows as " 46%", with a leading space.
        _ProgressText.text = String.Format(" {0:f0}%", progress * 100);
    }
}
