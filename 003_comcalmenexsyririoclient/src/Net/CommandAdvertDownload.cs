/*
 * Handles an advert download command. It parses the command content as an array of advert records
 * and sends type A01 content straight to the device. For the other types it downloads a picture
 * file, unless a known advert name already ends with the same file name. It then stores the list,
 * refreshes the global advert info and raises OnUpdateAdvert. Paths of W01, W02 and W03 records
 * are also collected and sent to the device as a set of exactly three. Each failure returns a
 * string starting with "[RETRY]"; success, and an empty or null list, return "completed".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using EvroRel;
using EvroRel.Common;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// Parameterless callback raised after a downloaded advert list has been stored and the global
    /// advert info refreshed.
    /// </summary>
    public delegate void UpdateAdvert();

    class CommandAdvertDownload : CommandBase
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// 数据更新イベント
        /// </summary>
        public static event UpdateAdvert OnUpdateAdvert;
        public override string execute(HeartBeatBean data)
        {
            log.Info("执行广告下发命令开始。");
            //得到下发内容
            DownloadAdvertInfo[] advertList = JSONSerializer.parse<DownloadAdvertInfo[]>(data.content);

            // A null or empty array skips all work and still reaches the "completed" return.
            if (advertList != null && advertList.Count() != 0)
            {
                bool isIssuePic = false; //控制广告图是否发送至设备
                // Collects local paths of W01/W02/W03 pictures in list order, for the final send
                // to the device.
                List<string> pathList = new List<string>();
                for (int i = 0; i < advertList.Count(); i++)
                {
                    // A01 records have no file to fetch; their content goes to the device as-is. A
                    // send failure returns before any later record is handled or anything is
                    // stored.
                    if ("A01".Equals(advertList[i].type))
                    {
                        //发送文字广告内容
                        if (!USBInterface.Issueadvertising(advertList[i].content))
                        {
                            log.Error("文字广告发送到点钞机失败!");
                            return "[RETRY]failed";
                        }
                        continue;
                    }
                    //下载图片，将图片保存到本地
                    if ("W01".Equals(advertList[i].type) || "W02".Equals(advertList[i].type) ||  "W03".Equals(advertList[i].type))
                    {
                        isIssuePic = true;
                        // W0x pictures are refused unless GlobalStatus.Devicestatus is true and
                        // CounterType is "A"; one such record is enough to abort the whole list.
                        if (!GlobalStatus.Devicestatus || GlobalStatus.CounterType != "A")
                        {
                            //此处因为不装载点钞广告图片，所以点钞机断开时点钞广告图片不接受
                            log.Info("图片广告不接收，因为点钞机没有连接!");
                            return "[RETRY]failed";
                        }
                        String fileName = GetFileName(advertList[i].content);
                        string path = String.Format(Consts.ADVERTVIEW_DOWNLOADBILLCOUNTPIC, fileName);
                        // 如果存在画面重复显示则不再下载
                        string result = "";
                        // A suffix match counts as already downloaded, e.g. an existing name
                        // ending in "b.png" skips fetching a URL ending in "/b.png". The expected
                        // local path is still added to pathList.
                        if (GlobalsVars.AdvertInfo != null && GlobalsVars.AdvertInfo.Count > 0)
                        {
                            foreach (AdvertInfo item in GlobalsVars.AdvertInfo)
                            {
                                if (item.AdvertName.EndsWith(fileName))
                                {
                                    result = "OK";
                                    break;
                                }
                            }
                        }
                        if (!"OK".Equals(result))
                        {
                            result = FileDownload.execute(advertList[i].content, path);
                        }
                        if (!"OK".Equals(result))
                        {
                            log.Error(String.Format("点钞机广告图片下载失败! 广告ID：{0}, 错误内容：{1}.", advertList[i].type, result));
                            return "[RETRY]" + result;
                        }
                        pathList.Add(path);
                        continue;
                    }

                    //下载图片，将图片保存到本地

                    String fileName1 = GetFileName(advertList[i].content);
                    // 如果存在画面重复显示则不再下载
                    string result1 = "";
                    // Other types follow the same skip-or-download rule. They save under the
                    // advert picture path and are never added to pathList.
                    if (GlobalsVars.AdvertInfo != null && GlobalsVars.AdvertInfo.Count > 0)
                    {
                        foreach (AdvertInfo item in GlobalsVars.AdvertInfo)
                        {
                            if (item.AdvertName.EndsWith(fileName1))
                            {
                                result1 = "OK";
                                break;
                            }
                        }
                    }
                    if (!"OK".Equals(result1))
                    {
                        result1 = FileDownload.execute(advertList[i].content, String.Format(Consts.ADVERTVIEW_DOWNLOADADVERTPICTURE, fileName1));
                    }
                    if (!"OK".Equals(result1))
                    {
                        log.Error(String.Format("广告图片下载失败! 广告ID：{0}, 错误内容：{1}.", advertList[i].type, result1));
                        return "[RETRY]" + result1;
                    }
                }
                // 更新广告信息
                AdvertViewManager.insertDownloadAdvertInfo(advertList);
                // 设置广告信息到全局变量
                GlobalValuesManager.setAdvertInfoToGlobal();
                //更新广告显示画面
                if (OnUpdateAdvert != null)
                {
                    OnUpdateAdvert();
                }
                if (isIssuePic)
                {              
                    // The device send needs exactly three paths, e.g. W01, W02 and W03 once each.
                    // Any other count returns a retry string, even though the list has already
                    // been stored and the event raised.
                    if (pathList.Count == 3)
                    {
                        //发送广告图片内容
                        if (!USBInterface.issuePicAdver(pathList))
                        {
                            log.Error("图片广告发送到点钞机失败!");
                            return "[RETRY]failed";
                        }
                    }
                    else
                    {
                        return "[RETRY]failed,图片数量不足三张";
                    }
                }
            }
            log.Info("执行广告下发命令结束。");
            return "completed";
        }

        /// <summary>
        /// Returns the text after the last '/' or '\', e.g. "a/b/c.png" gives "c.png". With neither
        /// present, LastIndexOfAny gives -1, so Substring(0) returns the whole string.
        /// </summary>
        private static string GetFileName(string url)
        {
            return url.Substring(url.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }
    }
}
