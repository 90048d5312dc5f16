using AlvoMex;
using System.Collections.Generic;

namespace DorvaRo
{
    public class DecodeComponent : PopComponent
    {
        private OLVideoPlayerManager _videoPlayerManager;
        private List<DecodeItem> _decodeList;

        /// <summary>
        /// Marks only the child item whose Param parses to the given player type; Enum.Parse throws
        /// if a Param is not a BraneTroType name.
        /// </summary>
        public void SetDecode(BraneTroType playerType)
        {
            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
            if (null == _videoPlayerManager)
            {

            }

            // Child items are gathered once and cached; items added later are not seen.
            if (_decodeList == null)
            {
                _decodeList = new List<DecodeItem>(transform.GetComponentsInChildren<DecodeItem>());
            }
            for (int i = 0; i < _decodeList.Count; i++)
            {
                if (((BraneTroType)System.Enum.Parse(typeof(BraneTroType), _decodeList[i].Param)).Equals( playerType))
                {
                    _decodeList[i].SelectItemState(true);
                }
                else
                {
                    _decodeList[i].SelectItemState(false);
                }
            }
        }
    }
}
