/*
 * Keeps the bill counter's two blacklists in step with the local database through USBInterface.
 * SyncDBtoBillCounter clears the machine-level list and rewrites it from the database. The trends
 * list can only be cleared as a whole, so every removal goes through removeTrendBlackList. That
 * method reads the device list, clears it, and re-adds the kept numbers via
 * UpdateTrendBlackList(false, ...). Errors are logged and never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EvroRel;
using EvroRel.Common;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 黑名单与点钞机的同步
    /// </summary>
    class CommonFunction
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 数据库中的点钞机（机器级）黑名单写入点钞机
        /// </summary>
        public static void SyncDBtoBillCounter()
        {
            // With no counter connected, nothing is done.
            if (UsbServer.getBillCounter() == null)
            {
                return;
            }
            try
            {
                // Queried before clearing, so a failing query throws into the catch while the
                // device list is still intact.
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_DEVICEBLACKCURRENCYNO);
                // Clear first; if clearing fails, nothing is added.
                if (!USBInterface.TDeleteblacklist())
                {
                    log.Error("点钞机黑名单清除失败！");
                    return;
                }
                int count = 0;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // count counts only successful adds, so failed numbers do not use up
                    // BILL_COUNTER_BLACKLIST_NUMBER slots.
                    if (count >= Consts.BILL_COUNTER_BLACKLIST_NUMBER)
                    {
                        break;
                    }
                    int errCode;
                    if (USBInterface.AddBlackList(row["currencyno"].ToString(), out errCode))
                    {
                        count++;
                    }
                    else
                    {
                        // Any errCode other than 1 skips just this number and continues with the
                        // next row.
                        log.Error("点钞机黑名单添加失败！冠字号：" + row["currencyno"] + "，原因：" + errCode);
                        //黑名单数量超限
                        if (errCode == 1)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("点钞机黑名单同步失败！", e);
            }
        }

        /// <summary>
        /// 点钞机趋势黑名单中去除已不在黑名单中的冠字号
        /// </summary>
        public static void SyncBlackListToTrend()
        {
            try
            {
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_WARINGCURRENCYNO);
                // All numbers from valid packages of any alarm type, put in a set for fast lookup.
                HashSet<string> blackList = new HashSet<string>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    blackList.Add(row["currencyno"].ToString());
                }
                // Removes from the device every trends number that no valid package lists any
                // more.
                removeTrendBlackList(no => !blackList.Contains(no));
            }
            catch (Exception e)
            {
                log.Error("点钞机趋势黑名单同步失败！", e);
            }
        }

        /// <summary>
        /// 更新点钞机趋势黑名单
        /// </summary>
        /// <param name="delete">true：删除 false：添加</param>
        /// <param name="currencyNoList">冠字号</param>
        public static void UpdateTrendBlackList(bool delete, List<string> currencyNoList)
        {
            // A null or empty list makes no device calls.
            if (currencyNoList == null || currencyNoList.Count == 0)
            {
                return;
            }
            try
            {
                if (delete)
                {
                    // A number is removed when it appears in the given list; matching is exact
                    // after removeTrendBlackList's trimming.
                    removeTrendBlackList(no => currencyNoList.Contains(no));
                }
                else
                {
                    // Each number is added on its own; errCode 1 ends the loop and other errors
                    // skip only that number.
                    foreach (string no in currencyNoList)
                    {
                        int errCode;
                        if (!USBInterface.trendsAddBlackList(no, out errCode))
                        {
                            log.Error("点钞机趋势黑名单添加失败！冠字号：" + no + "，原因：" + errCode);
                            if (errCode == 1)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("点钞机趋势黑名单更新失败！", e);
            }
        }

        /// <summary>
        /// 点钞机的趋势黑名单只能全部清除，所以读出后清除，再写回保留的冠字号
        /// </summary>
        private static void removeTrendBlackList(Predicate<string> remove)
        {
            int num;
            // A failed count or an empty device list leaves nothing to remove.
            if (!USBInterface.trendsGetTltalBlackCount(out num) || num == 0)
            {
                return;
            }
            List<string> keepList = new List<string>();
            // The device addresses entries from 1 to num inclusive.
            for (int i = 1; i <= num; i++)
            {
                string no;
                if (!USBInterface.trendsGetblacklist(i, out no))
                {
                    log.Error("点钞机趋势黑名单读取失败！");
                    // A read failure aborts before any clearing, so the device list is left
                    // unchanged.
                    return;
                }
                // Entries come back padded with NUL or spaces, e.g. "AB12345678 \0" becomes
                // "AB12345678", so they can match database values.
                no = no.Trim('\0', ' ');
                if (!remove(no))
                {
                    keepList.Add(no);
                }
            }
            // If nothing matched the predicate, the clear and rewrite are skipped.
            if (keepList.Count == num)
            {
                return;
            }
            if (!USBInterface.trendsTDeleteblacklist())
            {
                log.Error("点钞机趋势黑名单清除失败！");
                return;
            }
            // Re-adding goes through UpdateTrendBlackList, so errCode 1 stops it and leaves the
            // remaining kept numbers off the device.
            UpdateTrendBlackList(false, keepList);
        }
    }
}
