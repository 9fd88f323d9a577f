/*
 * Reads and writes version rows in the local database through SQLiteDBManager: the client's own
 * version number, versions announced by server commands, and the three versions a bill counter
 * reports when it connects. Client versions are stored under machine id "0" and the counter's
 * versions under its own machine id. No method here lets a database error escape. Reading falls
 * back to a default version, the update returns the error text, and the counter inserts only log.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 版本控制（T_VERSIONCONTROL）
    /// </summary>
    class VersionControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 取得客户端的当前版本号
        /// </summary>
        public static string getClientVersionNo()
        {
            try
            {
                // Looks up the client row by type SOFTUPGRADE_CLIENT and machine id "0"; only the
                // first row's currentversionno is used.
                DataSet ds = SQLiteDBManager.Query(string.Format(ConstsSQL.SQL_SELECT_VERSIONCONTROL, Consts.SOFTUPGRADE_CLIENT, "0"));
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["currentversionno"].ToString();
                }
            }
            catch (Exception e)
            {
                log.Error("客户端版本号取得失败！", e);
            }
            // Reached when the table has no such row or the query threw, so callers always get a
            // version string.
            return Consts.CLIENT_DEFAULT_VERSIONNO;
        }

        /// <summary>
        /// 登记服务器下发的新版本（视窗、主控、图像为当前点钞机的版本，其余为客户端的版本）
        /// </summary>
        /// <param name="version">新版本号，没有版本号时以指令ID为版本号</param>
        /// <param name="remark">更新内容</param>
        /// <param name="commandid">指令ID</param>
        /// <param name="commandcd">指令代码（版本种类）</param>
        /// <param name="hint">更新内容</param>
        /// <returns>成功时为"OK"，失败时为错误消息</returns>
        public static string updateVersionControl(string version, string remark, long commandid, string commandcd, out string hint)
        {
            // Set before the try, so the out value is assigned on every path, including failure.
            hint = remark;
            try
            {
                // Vision, master-control and image versions belong to the connected counter and
                // take its id; any other type is a client version stored under "0".
                string machineid = isMachineVersion(commandcd) ? GlobalsVars.Machineid : "0";
                // If version is empty and commandid is 1024, "1024" is stored as the latest
                // version number.
                string latestversion = CheckUtils.IsStrNullOrEmpty(version) ? commandid.ToString() : version;
                SQLiteParameter[] parameters = {
                    SQLiteDBManager.MakeSQLiteParameter("@machineid", DbType.String, machineid),
                    SQLiteDBManager.MakeSQLiteParameter("@versiontype", DbType.String, commandcd),
                    SQLiteDBManager.MakeSQLiteParameter("@latestversionno", DbType.String, latestversion),
                    SQLiteDBManager.MakeSQLiteParameter("@releasedate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    SQLiteDBManager.MakeSQLiteParameter("@commandid", DbType.Int64, commandid),
                    SQLiteDBManager.MakeSQLiteParameter("@remark", DbType.String, remark ?? "")
                };
                // Callers test the result with "OK".Equals, so that exact text marks success and
                // any other string is passed on as the error.
                SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_MERGE_VERSIONCONTROL, parameters);
            }
            catch (Exception e)
            {
                log.Error("版本控制更新失败！", e);
                return "版本控制更新失败！错误消息：" + e.Message;
            }
            return "OK";
        }

        /// <summary>
        /// 点钞机连接时登记其视窗、主控、图像的版本（已登记的不变）
        /// </summary>
        public static void mngVersionControl(string machineId, string dspVer, string ctrlVer, string imgVer)
        {
            // Each of the three inserts is tried on its own, so a failure in one is logged and the
            // next still runs.
            insertMachineVersion(machineId, Consts.SOFTUPGRADE_VISION, dspVer);
            insertMachineVersion(machineId, Consts.SOFTUPGRADE_MASTERCONTROL, ctrlVer);
            insertMachineVersion(machineId, Consts.SOFTUPGRADE_IMAGE, imgVer);
        }

        private static void insertMachineVersion(string machineId, string versiontype, string versionno)
        {
            // A counter that reports no version for a type gets no row for it.
            if (CheckUtils.IsStrNullOrEmpty(versionno))
            {
                return;
            }
            try
            {
                SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_INSERT_MACHINEVERSION,
                    SQLiteDBManager.MakeSQLiteParameter("@machineid", DbType.String, machineId),
                    SQLiteDBManager.MakeSQLiteParameter("@versiontype", DbType.String, versiontype),
                    SQLiteDBManager.MakeSQLiteParameter("@versionno", DbType.String, versionno));
            }
            catch (Exception e)
            {
                log.Error("点钞机版本登记失败！versiontype:" + versiontype, e);
            }
        }

        /// <summary>
        /// Case-sensitive string comparison. updateVersionControl uses it to choose between the
        /// counter's machine id and "0".
        /// </summary>
        private static bool isMachineVersion(string versiontype)
        {
            return versiontype == Consts.SOFTUPGRADE_VISION
                || versiontype == Consts.SOFTUPGRADE_MASTERCONTROL
                || versiontype == Consts.SOFTUPGRADE_IMAGE;
        }
    }
}
