/*
 * Sets a BFDownloadButton to the state chosen in type each time the object is enabled. Unity runs
 * OnEnable before Start, so on the first enable Start then switches the button to the open state.
 */
using DorvaRo;
using UnityEngine;
using Mogo.Util;

public class Test : MonoBehaviour
{
    public BFDownloadButton btn;
    public DownloadBtnType type;
	// Use this for initialization
    void Start()
    {
        btn.SetOpenType();
    }

    public void OnEnable()
    {
        switch (type)
        {
            case DownloadBtnType.normal:
                btn.SetNormalType();
                break;
            case DownloadBtnType.downloading:
                btn.SetDownloadType("1", false);
                break;
            case DownloadBtnType.open:
                btn.SetOpenType();
                break;
        }
       
    }
	
}
