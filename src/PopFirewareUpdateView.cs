/*
 * Shows firmware upgrade progress as a percentage. StartGettingProgress polls the firmware service
 * every half second and marks the upgrade as uploading. UpdateProgress writes the percentage, and
 * at 100 percent it marks the upgrade uploaded and stops polling. Disabling the view also stops
 * polling.
 */
using DorvaRo;
using Horizon;
using UnityEngine;

public class PopFirewareUpdateView : BaseView
{

    private UnityEngine.UI.Text _ProgressText;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PopFirewareUpdateViewAction).Name);
    }

    private bool isStart;
    private void Start()
    {
        // base.Start runs on every call, although the lookup below runs only once.
        base.Start();

        if (isStart)
        {
            return;
        }
        isStart = true;

        _ProgressText = Util.GetObjectExactMatch(gameObject, "ProgressText").GetComponent<UnityEngine.UI.Text>();
    }

    void Update()
    {

    }

    void OnDisable()
    {
        CancelInvoke();
    }

    public void UpdateProgress(float progress)
    {
        // Makes sure the text field is found when progress arrives before Unity calls Start.
        Start();

        // f0 rounds to a whole percent, so 0.456 shows " 46%".
        _ProgressText.text = string.Format(" {0:f0}%", progress * 100);

        // Approximately treats values within float tolerance of 1 as finished.
        if (Mathf.Approximately(progress, 1))
        {
            FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Uplaoded;
            CancelInvoke();
        }
    }

    void GetProgressFromAndroid()
    {
        // The result is not used; polling goes on until it is cancelled.
        if (!Services.FirewareService.GetUpgrageProgress(FirewareUpgrade.CurrentFirewareType))
        {
        }
    }

    public void StartGettingProgress()
    {
        // A second call while polling runs neither restarts the timer nor resets the status.
        if(!IsInvoking("GetProgressFromAndroid"))
        {
            FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Uploading;
            // The first call happens at once, then every 0.5 seconds.
            InvokeRepeating("GetProgressFromAndroid", 0, .5f); 
        }
    }
}
