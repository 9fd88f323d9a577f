using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A message of the status bar. DelFlg marks it as removed.
    /// </summary>
    public class StatusMessage
    {
        public string MsgInfo { get; set; }
        public MenuID MsgType { get; set; }
        public string SubType { get; set; }
        public bool DelFlg { get; set; }
    }
}
