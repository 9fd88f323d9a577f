/*
 * Starts the three shared timers behind the server connection: heartbeat, upload of count records,
 * and upload of counterfeit-note images, each with an interval taken from system parameters.
 */
using System.Timers;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 服务器监听：心跳、点钞信息上传、假币图像上传的定时器
    /// </summary>
    class ListenerManager
    {
        public void startListenService()
        {
            WebServiceUtils wsUtils = new WebServiceUtils();

            //心跳
            Timer heartBeatTimer = GlobalsVars.TimerlistenServer;
            // Intervals are in milliseconds: 60000 is one minute and 300000 is five. Elapsed
            // handlers run on thread-pool threads, not on the UI thread.
            heartBeatTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.SERVER_HEART_BEAT_TIME), 60000);
            // Each call adds another handler to the same global timers, so calling
            // startListenService a second time would run every handler twice per tick.
            heartBeatTimer.Elapsed += new ElapsedEventHandler(wsUtils.listenServerBeat);
            heartBeatTimer.Enabled = true;

            //点钞信息上传
            Timer uploadTimer = GlobalsVars.TimerUpload;
            uploadTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_CURRENCY_TIME), 300000);
            uploadTimer.Elapsed += new ElapsedEventHandler(wsUtils.uploadCurrency);
            uploadTimer.Enabled = true;

            //假币图像上传
            Timer fakeNoteUploadTimer = GlobalsVars.TimerlistenUploadServer;
            // Reads the same UPLOAD_CURRENCY_TIME parameter as the count-record timer, with 60000
            // as the second argument.
            fakeNoteUploadTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_CURRENCY_TIME), 60000);
            fakeNoteUploadTimer.Elapsed += new ElapsedEventHandler(wsUtils.uploadFakeNoteImageInfo);
            fakeNoteUploadTimer.Enabled = true;
        }
    }
}
