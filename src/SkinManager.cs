/*
 * Same flow as SkinChange, keyed by SkinType. Textures come from prefabs loaded asynchronously
 * through App.ResMgr, each carrying a BFTexture. Start reads the saved skin, builds the name map
 * and applies it. A stored change sets both CurrentIndex and tempIndex. A preview sets only
 * tempIndex, and ResetSkin returns to the stored skin. Because loading is asynchronous, the fade
 * back to white starts without waiting for the new texture, and Unload does nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using DG.Tweening;
using Horizon.Resource;
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    /// <summary>
    /// 场景背景
    /// </summary>
    [SerializeField]
    private MeshRenderer meshRenderer;
    /// <summary>
    /// The int value of each skin is what gets saved and stored in PlayerData. None and TotalNum
    /// have no entry in nameList, so loading them throws KeyNotFoundException inside the coroutine.
    /// </summary>
    public enum SkinType
    {
        None = -1,

        /// <summary>
        /// 发射场
        /// </summary>
        Launcher = 0,
        OutTheater = 1,
        HomeTheater = 2,
        Theater = 3,
        BigScreen = 4,
        MMDou = 5,

        TotalNum = 6
    }

    /// <summary>
    /// Static, so every instance shares this map. It is rebuilt on each Start.
    /// </summary>
    private static Dictionary<SkinType, string> nameList;
    private SkinType currentIndex;
    public SkinType CurrentIndex
    {
        get { return currentIndex; }
        set
        {
            currentIndex = value;
            PlayerData.CurrentSkinIndex = (int)value;
        }
    }

    private Texture2D texture2D;
    private Horizon.Resource.AssetRef _asset;
    private GameObject _go;

    private Horizon.Resource.ResMgr _resMgr
    {
        get { return App.ResMgr; }
    }

    private SkinType tempIndex;

    [SerializeField]
    private float blackTime = 0.2f;
    /// <summary>
    /// 进行黑白切换
    /// </summary>
    [SerializeField]
    private bool isBlack = true;

    private bool isStore = true;

	/// <summary>
	/// 初始化
	/// </summary>
	void Start () {

	    //判断当前场景 并进行指定场景更换
	    CurrentIndex = (SkinType)DorvaRo.Singleton<SettingDataController>.Instance.GetSkin();

	    //默认图片
	    nameList = new Dictionary<SkinType, string>();
	    nameList.Add(SkinType.Launcher, "launch06");
        nameList.Add(SkinType.OutTheater, "outDoor");
        nameList.Add(SkinType.HomeTheater, "familyCinema");
        nameList.Add(SkinType.Theater, "Theater");
        nameList.Add(SkinType.BigScreen, "bigScreen");
        nameList.Add(SkinType.MMDou, "mmDouCinema");

        // Lines the preview up with the stored skin, so ResetSkin does nothing until a preview
        // happens.
        tempIndex = CurrentIndex;
        SetResource(CurrentIndex);
	}

    public void ChangeSkin(int index, float blackTime, bool isBlack)
    {
        ChangeSkin((SkinType)index, blackTime, isBlack);
    }

	public void ChangeSkin(SkinType index, float blackTime, bool isBlack)
	{
		this.blackTime = blackTime;
		this.isBlack = isBlack;
		ChangeSkin(index,true);
	}

    /// <summary>
    /// Sets the color at once without a tween, and any running fade overwrites it on its next
    /// update.
    /// </summary>
    public void ChangeBackground(bool isBlack = true)
    {
        meshRenderer.material.color = isBlack ? Color.black : Color.white;
    }

    /// <summary>
    /// The int overloads cast without any range check, so an unknown value reaches nameList as is.
    /// </summary>
    public void ChangeSkin(int index, bool isStore = true)
    {
        ChangeSkin((SkinType)index,isStore);
    }
    //第二个参数用来判断是否进行保存
    public void ChangeSkin(SkinType index, bool isStore = true)
	{
		this.isStore = isStore;
		if (isStore)
		{
			// Compares the field directly, without going through the property. A kept skin chosen
			// again while another one is previewed is shown again.
			if (currentIndex == index && tempIndex == index)
			{
				return;
			}
			else
			{
				CurrentIndex = index;
				tempIndex = index;
			}
		}
		else
		{
			//进行临时保存 在界面关闭的时候 再进行判断当前皮肤是奇样式
			tempIndex = index;

		}

		if (isBlack)
		{
			Color fadeColor = meshRenderer.material.color;
			var tween = DOTween.To(
				() => fadeColor,
				r => fadeColor = r,
				Color.black,
				blackTime
				);

			tween.OnUpdate(() =>
					{
						UpdateTween(fadeColor);                  
					});

			tween.OnComplete(CompleteFunction);     
			

		}
		else
		{
			if (isStore)
			{
				SetResource(CurrentIndex);
				SetStore();
			}
			else
			{
				SetResource(tempIndex);
			}

			Unload();
		}
	}

	/// <summary>
	/// The texture load is only started here. The fade to white begins at once from the material's
	/// current color.
	/// </summary>
	private void CompleteFunction()
	{
		if (isStore)
		{
			SetResource(CurrentIndex);
			SetStore();
		}
		else
		{
			SetResource(tempIndex);
		}

		Color fadeColor = meshRenderer.material.color;
		var tween = DOTween.To(() => fadeColor,
			r => fadeColor = r,
			Color.white,
			blackTime);

		tween.OnUpdate(() =>
		{
			UpdateTween(fadeColor);
		});

		tween.OnComplete(CompleteAndRelease);
	}

	private void CompleteAndRelease()
	{
		Unload();
	}

	private void UpdateTween(Color color)
	{
		meshRenderer.material.color = color;
	}

	/// <summary>
	/// Reapplies the stored skin without saving it, which also resets tempIndex to it.
	/// </summary>
	public void ResetSkin()
	{
		if (CurrentIndex == tempIndex)
		{
			return;
		}
		else
		{
			ChangeSkin(CurrentIndex, false);
		}
	}

    /// <summary>
    /// Runs the loading coroutine on Horizon's runner rather than on this MonoBehaviour.
    /// </summary>
    private void SetResource(SkinType index)
    {
        Horizon.Coroutines.Run(Load(index));
    }

	private void SetStore()
	{
		Singleton<SettingDataController>.Instance.SetSkin((int)CurrentIndex);
	}

	private void Unload()
	{
	}

	private IEnumerator Load(SkinType index)
	{
	    // Waits frame by frame until App.ResMgr exists.
	    while (_resMgr == null)
	    {
	        yield return null;
	    }
	    if (!string.IsNullOrEmpty(nameList[index]))
	    {
            // The asset name is the map entry plus ".prefab". OnAssetLoaded receives the result.
            _resMgr.GetAssetAsync(nameList[index]+".prefab",this.OnAssetLoaded);
	    }
	}

    private void OnAssetLoaded(string name, AssetRef asset, int error)
    {
        _asset = asset;
        // On a null asset the previous texture stays, although _asset is still overwritten with
        // null.
        if (_asset == null)
        {
            return;
        }

        _go = asset.Asset as GameObject;
        // The prefab root must carry a BFTexture, or the next line throws.
        DorvaRo.BFTexture bfTexture = _go.GetComponent<DorvaRo.BFTexture>();
        meshRenderer.material.mainTexture = bfTexture.texture as Texture2D;
    }
}
