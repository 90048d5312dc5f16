/*
 * A RawImage that draws nothing while its RectTransform has zero or negative width or height, and
 * otherwise builds its mesh as RawImage does.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFRawImage : RawImage
    {
        //是否是通过AssetBundle加载图片
        public bool m_IsImageFromBundle = false;

        BFRawImageConfig _rawImageConfig;

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Clearing vh leaves an empty mesh, so a degenerate rect renders nothing.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            if (rectTransform != null)
            {
                if (rectTransform.rect.width > 0)
                {
                    if (rectTransform.rect.height > 0)
                    {
                        base.OnPopulateMesh(vh);
                    }
                    else
                    {
                        vh.Clear();
                    }
                }
                else
                {
                    vh.Clear();
                }
            }
            else
            {
                vh.Clear();
            }
        }
    }
}
