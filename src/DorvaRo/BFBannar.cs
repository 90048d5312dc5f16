using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Banners of the home tiles. Each tile slot that can show banners has a UIBannar strip;
    /// CreateBannar fills the strip of a slot with the pictures of its items, and a click on the
    /// banner shown opens that item the way a click on a tile does.
    /// </summary>
    public class BFBannar : MonoBehaviour
    {
        /// <summary>
        /// The strip of each tile slot, by slot index.
        /// </summary>
        public List<UIBannar> bannars = new List<UIBannar>();

        public void CreateBannar(CommonListItemVO[] vos, int index)
        {
            if (vos == null || vos.Length == 0)
            {
                return;
            }
            if (index < 0 || index >= bannars.Count || bannars[index] == null)
            {
                Debug.LogError("BFBannar has no banner strip for tile " + index);
                return;
            }

            UIBannar.BannarData[] datas = new UIBannar.BannarData[vos.Length];
            for (int i = 0; i < vos.Length; i++)
            {
                datas[i] = new UIBannar.BannarData();
                datas[i].picUrl = vos[i].pic_url;
                datas[i].eventObj = vos[i];
            }

            UIBannar bannar = bannars[index];
            bannar.Onclick = OnBannarClick;
            bannar.CreateBannar(datas);
        }

        /// <summary>
        /// Same routes as the tiles of HomeDetailsView: the user centre, ad and latest items and
        /// the "more" item (-1) open a list, the rest a detail page.
        /// </summary>
        private void OnBannarClick(UIBannar.BannarData data)
        {
            CommonListItemVO vo = data.eventObj as CommonListItemVO;
            if (vo == null)
            {
                return;
            }
            int type;
            if (!int.TryParse(vo.type, out type))
            {
                Debug.LogError("banner item type is not a number: " + vo.type);
                return;
            }
            if (type == (int)HomeItemType.ME_CENTER ||
                type == (int)HomeItemType.PLAY_AD ||
                type == (int)HomeItemType.LATEST_AD ||
                type == -1)
            {
                App.Notifier.SendNotification("ListViewCenterProcess", vo);
            }
            else
            {
                App.Notifier.SendNotification("DetailViewCenterProcess", vo);
            }
        }
    }
}
