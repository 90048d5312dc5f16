/*
 * Swaps the backdrop texture on meshRenderer among four textures loaded from Resources under
 * "Temp/". A stored change records the index as current, which also sets PlayerData, and saves it
 * to SettingDataController. An unstored change only previews through tempIndex, and ResetSkin
 * brings the stored one back. With isBlack set, the material color fades to black over blackTime,
 * the texture is swapped, it fades back to white, and then the old texture is freed. Without
 * isBlack the swap is immediate. isStore is a field read again by the tween callback, so
 * overlapping calls use whichever value was set last.
 */
using System.Collections.Generic;
using DorvaRo;
using DG.Tweening;
using UnityEngine;

public class SkinChange : MonoBehaviour
{
    /// <summary>
    /// 场景背景
    /// </summary>
    [SerializeField]
    private MeshRenderer meshRenderer;

    private int currentIndex;
    /// <summary>
    /// 改变当前的场景
    /// </summary>
    public int CurrentIndex
    {
        get { return currentIndex; }
        set
        {
            currentIndex = value;
            // Every assignment through the property also updates PlayerData.CurrentSkinIndex.
            PlayerData.CurrentSkinIndex = currentIndex;
        }
    }

    /// <summary>
    /// Previewed index. It starts at 0 until a preview sets it.
    /// </summary>
    private int tempIndex;

    Texture2D texture2D;

    [SerializeField]
    private float blackTime = 0.2f;
    /// <summary>
    /// 进行黑白切换
    /// </summary>
    [SerializeField]
    private bool isBlack = true;

    List<string> nameList = new List<string>();

    private bool isStore = true;
	/// <summary>
	/// 初始化
	/// </summary>
	void Start () {

	    //判断当前场景 并进行指定场景更换
	    CurrentIndex = DorvaRo.Singleton<SettingDataController>.Instance.GetSkin();

        // The order of this list defines skin indexes 0 to 3. Any other index makes nameList throw
        // in SetResource.
        nameList.Add("launch06");
        nameList.Add("zuixin_00");
        nameList.Add("Theater");
        nameList.Add("familyCinema");
    }

	public void ChangeSkin(int index, float blackTime, bool isBlack)
	{
		this.blackTime = blackTime;
		this.isBlack = isBlack;
		ChangeSkin(index,true);
	}

	//第二个参数用来判断是否进行保存
	public void ChangeSkin(int index, bool isStore = true)
	{
		this.isStore = isStore;
		if (isStore)
		{
			// Choosing the stored skin again changes nothing, not even a fade.
			if (CurrentIndex == index)
			{
				return;
			}
			else
			{
				CurrentIndex = index;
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
			// DOTween animates the local copy fadeColor, and OnUpdate writes each step to the
			// material. The texture swap waits for OnComplete.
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
			// Without a fade, the swap and the freeing of the old texture both happen right away.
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
	/// Runs at full black, so the texture swap is hidden before the fade back to white starts from
	/// the material's current color.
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
	/// For example, with CurrentIndex 2 and a preview of 1, this reapplies 2 unstored, which sets
	/// tempIndex back to 2.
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

	private void SetResource(int index)
	{
		Texture2D loaded = Resources.Load("Temp/" + nameList[index]) as Texture2D;
		// The texture shown until now is kept for Unload, unless it is the one shown again.
		texture2D = meshRenderer.material.mainTexture == loaded ? null : meshRenderer.material.mainTexture as Texture2D;
		meshRenderer.material.mainTexture = loaded;
	}

	private void SetStore()
	{
		Singleton<SettingDataController>.Instance.SetSkin(CurrentIndex);
	}

	private void Unload()
	{
        // Destroys the texture the backdrop showed before and unloads unused assets; in the fade
        // path this runs only after the fade back completes.
        Destroy(texture2D);
        texture2D = null;
        Resources.UnloadUnusedAssets();
	}
}
