/*
 * Handles a heartbeat command by parsing its JSON content into an AnimateWindowInfo and passing it
 * to the subscribers of the static OnShowMsg event. It reports "completed" whenever parsing yields
 * an object, even with no subscriber, and "failed" otherwise.
 */
using System.Windows;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common;

namespace com.calmenex.syririo.client.Net
{
    class CommandShowAnimateWindow:CommandBase
    {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		public delegate void ShowMsg(AnimateWindowInfo awInfo);

		public static event ShowMsg OnShowMsg;
        
        public override string execute(HeartBeatBean data)
        {
            AnimateWindowInfo awInfo = JSONSerializer.parse<AnimateWindowInfo>(data.content);
            if (awInfo != null)
            {
                if (OnShowMsg != null)
                {
                    OnShowMsg(awInfo);
                }
                return "completed";
            }
            else
            {
                return "failed";
            }


        }
    }
}
