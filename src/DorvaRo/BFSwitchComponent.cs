/*
 * Shows one image out of an inspector-filled list at a time and tracks the visible one in
 * currentImage. Awake seeds it from the first non-null image that is already active. SwitchImage
 * picks an image by GameObject name, and SwitchToNextImage steps through the list in order,
 * wrapping from the last image back to the first.
 */
using AlroliaUnityTool;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFSwitchComponent : BaseItemView
    {
        private Image currentImage;
        [SerializeField]
        private List<Image> _switchImageList;

        void Awake()
        {
            // Null entries are skipped. If no image starts active, currentImage stays null and
            // SwitchToNextImage does nothing until SwitchImage sets one.
            foreach (var image in _switchImageList)
            {
                if (image == null)
                {
                    continue;
                }
                if (image.gameObject.activeSelf)
                {
                    currentImage = image;
                    break;
                }
            }
        }

        /// <summary>
        /// 根据图片名字激活和屏蔽其他图片
        /// </summary>
        /// <param name="imageName"></param>
        public void SwitchImage(string imageName)
        {
            // With duplicate names, the last match becomes currentImage. With no match, every
            // image is hidden and currentImage keeps its previous value.
            foreach (var image in _switchImageList)
            {
                if (image.name.Equals(imageName))
                {
                    image.gameObject.SetActive(true);
                    currentImage = image;
                }
                else
                {
                    image.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 切换到下一个Image
        /// </summary>
        public void SwitchToNextImage()
        {
            if (_switchImageList == null || currentImage == null || _switchImageList.Count < 2)
            {
                return;
            }
            // Example with three images and index 2 showing: image 2 is hidden and image 0 is
            // shown.
            int index = _switchImageList.IndexOf(currentImage);
            currentImage.gameObject.SetActive(false);

            if (index < _switchImageList.Count - 1)
            {
                _switchImageList[index + 1].gameObject.SetActive(true);
                currentImage = _switchImageList[index + 1];
            }
            else if (index == _switchImageList.Count-1)
            {
                _switchImageList[0].gameObject.SetActive(true);
                currentImage = _switchImageList[0];
            }
        }

        /// <summary>
        /// 获取当前被激活的Image
        /// </summary>
        /// <returns></returns>
        public Image GetCurrentImage()
        {
            return currentImage;
        }
        
    } 
}
