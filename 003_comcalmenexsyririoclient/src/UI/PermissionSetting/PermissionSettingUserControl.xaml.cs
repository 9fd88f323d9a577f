/*
 * Manages the list of non-admin operator accounts shown in listViewShops. init loads valid
 * operators from SQLite and builds display fields for each row: a zero-padded row number, a masked
 * password and permission text from getPermissionList. Add opens AddModifyAccountWindow with null
 * and, on OK, builds a ShopsInfo from the dialog's checkboxes and appends it to the list without
 * querying the database. Modify opens the same dialog with the selected item and reloads the whole
 * list through init on OK. Delete removes the operator in one SQL transaction, refreshes globals
 * and teller sync, then removes the row and renumbers the rest. Each handler turns off tab
 * switching with GlobalsVars.SetChangeTabIsEnable(false) while it works and turns it back on at
 * its exits.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common;
using System.Data.SQLite;
using System.Data;
using log4net;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.UI.PermissionSetting
{
    /// <summary>
    /// PermissionSettingUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class PermissionSettingUserControl : UserControl
    {
        /// <summary>
        /// One static logger is shared by all instances of this control.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        public PermissionSettingUserControl()
        {
            InitializeComponent();
            init();
        }

        /// <summary>
        /// Checks the operator count before the dialog opens, so an add is refused without showing
        /// the form.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            int shopsCount = 0;

            // 界面切换设置不可用
            GlobalsVars.SetChangeTabIsEnable(false);

            // 取得当前操作员个数
            shopsCount = getShopsCount();
            // The limit is the same 16 that init shows in the SYNC_TELLER label; for example, a
            // count of 16 stops here and 15 opens the dialog.
            if (shopsCount >= 16)
            { // 当前操作员达到上限...
                MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_OPERATOR_ADD"),
                        ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);

                // 界面切换设置可用
                GlobalsVars.SetChangeTabIsEnable(true);

                return;
            }
            // Passing null as the data puts the dialog in add mode; MainWindow.dblTop and dblLeft
            // position it relative to the main window.
            AddModifyAccountWindow window = new AddModifyAccountWindow(null, MainWindow.dblTop, MainWindow.dblLeft);
            // ShowDialog returns a nullable bool, and the row is built only when the dialog ends
            // with true.
            if (window.ShowDialog().Value)
            {
                ShopsInfo shopsInfo;
                ShopsPermission shopsPermission;

                // 添加界面操作
                ItemCollection shopsList = listViewShops.Items;
                shopsInfo = new ShopsInfo();

                // Shops_Permission表
                shopsPermission = new ShopsPermission();
                // Each permission flag is stored as "Y" or "N" according to the matching checkbox.
                shopsPermission.Realtimeviewflag = window.cbRelTime.IsChecked.Value ? "Y" : "N";
                shopsPermission.Datasearchflag = window.cbDataSearch.IsChecked.Value ? "Y" : "N";
                shopsPermission.Statisticalreportsflag = window.cbStatisticalReports.IsChecked.Value ? "Y" : "N";
                shopsPermission.Exchangerateflag = window.cbExchangeRate.IsChecked.Value ? "Y" : "N";
                shopsPermission.Fakenoteupdateflag = window.cbFakeNoteUpdate.IsChecked.Value ? "Y" : "N";
                shopsPermission.Fakenotemanagerflag = window.cbFakeNoteManager.IsChecked.Value ? "Y" : "N";
                shopsPermission.Specificfunctionflag = window.cbSpecificfunction.IsChecked.Value ? "Y" : "N";
                shopsPermission.Softupdateflag = window.cbSoftwareUpgrade.IsChecked.Value ? "Y" : "N";
                shopsPermission.Machinemaintainflag = window.cbMachineMaintain.IsChecked.Value ? "Y" : "N";

                // 操作员界面联动设置
                shopsInfo.ShopsPermission = shopsPermission;

                // 操作员数据库数据
                shopsInfo.Operatorid = window.txtOperatorID.Text.Trim();
                shopsInfo.Nickname = window.txtNickName.Text.Trim();
                // The password is kept exactly as typed, while the ID and nickname are trimmed.
                shopsInfo.Password = window.txtPassword.Text;
                // The new row takes the next number after the existing rows; with 4 rows already
                // listed it becomes "005".
                shopsInfo.ViewRowNo = String.Format("{0:000}", listViewShops.Items.Count + 1);
                // The list shows a fixed mask, never the password itself.
                shopsInfo.ViewPassword = "******";
                // The array position is cast to CheckUtils.PermissionType inside
                // getPermissionList, so this order, with fake note manager before fake note update
                // and machine maintain before software upgrade, must match that enum rather than
                // the assignment order above.
                shopsInfo.ViewPermissionList = getPermissionList(new String[] {window.cbRelTime.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbDataSearch.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbStatisticalReports.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbExchangeRate.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbFakeNoteManager.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbFakeNoteUpdate.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbMachineMaintain.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbSoftwareUpgrade.IsChecked.Value ? "Y" : "N",
                                                                                              window.cbSpecificfunction.IsChecked.Value ? "Y" : "N"});
                shopsList.Add(shopsInfo);
            }

            // 界面切换设置可用
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// Unlike add, a successful modify does not patch the row in place; init reloads the list
        /// from the database.
        /// </summary>
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            // 界面切换设置不可用
            GlobalsVars.SetChangeTabIsEnable(false);

            // 没有选中...
            if (listViewShops.SelectedItems.Count <= 0)
            { // 没有选中...
                MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_NO_SELECT"),
                        ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);

                // 界面切换设置可用
                GlobalsVars.SetChangeTabIsEnable(true);

                return;
            }

            // SelectedItem is the first selected row, which the check above guarantees exists.
            ShopsInfo data = (ShopsInfo)listViewShops.SelectedItem;
            AddModifyAccountWindow window = new AddModifyAccountWindow(data, MainWindow.dblTop, MainWindow.dblLeft);
            if (window.ShowDialog().Value)
            {
                init();
            }


            // 界面切换设置可用
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// 操作员删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // 界面切换设置不可用
            GlobalsVars.SetChangeTabIsEnable(false);

            // 没有选中...
            if (listViewShops.SelectedItems.Count <= 0)
            { // 没有选中...
                // With nothing selected the handler warns, re-enables tab switching and returns
                // before any dialog.
                MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_NO_SELECT"),
                        ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);

                // 界面切换设置可用
                GlobalsVars.SetChangeTabIsEnable(true);

                return;
            }

            // 确认删除...
            MessageBoxResult result = MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_DELETE"),
                    ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OKCancel, MessageBoxImage.Warning);

            // 界面切换设置可用
            GlobalsVars.SetChangeTabIsEnable(true);

            // Only Cancel aborts the delete; closing the OKCancel box with its close button also
            // returns Cancel.
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }

            // 获取当前选中行的位置
            int index = listViewShops.SelectedIndex;

            // The index and item are read before anything changes. deleteShopsInfo runs before the
            // row is removed, so if it throws, the row stays in the list.
            ShopsInfo data = (ShopsInfo)listViewShops.SelectedItem;

            // 删除操作员信息
            deleteShopsInfo(data.Operatorid);

            // 删除当前选择的 Listview 数据
            listViewShops.Items.RemoveAt(index);

            // Renumbers the remaining rows; for example, deleting "002" of four turns the former
            // "003" and "004" into "002" and "003".
            for (int i = 0; i < listViewShops.Items.Count; i++)
            {
                ShopsInfo si = listViewShops.Items[i] as ShopsInfo;
                si.ViewRowNo = String.Format("{0:000}", i + 1);
            }
            // Refresh re-renders the items so the changed row numbers show.
            listViewShops.Items.Refresh();

            // This message follows whatever deleteShopsInfo returned; only an exception skips it.
            MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_OPERATOR_DELETE"),
                        ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);

            // 界面切换设置可用
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// Fills the list from valid operators. The list is cleared only when the query returns
        /// rows, so an empty result leaves the current items in place.
        /// </summary>
        private void init()
        {
            // 同时允许同步的柜员个数
            lblSyncTeller.Content = String.Format(ConvertUtils.GetResource("SYNC_TELLER"), 16);

            // 查询有效的柜员信息
            string str = String.Format(ConstsSQL.SQL_SELECT_VALID_SHOPSINFOLIST, "Y");

            // The query text is built with String.Format, with "Y" filled into
            // SQL_SELECT_VALID_SHOPSINFOLIST.
            DataSet ds = SQLiteDBManager.Query(str);

            // 初始化数据
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // 界面列表清空
                listViewShops.Items.Clear();

                ShopsInfo shopsInfo;

                // ROWNO
                int rowNo = 0;

                // Admin rows are skipped, and rowNo counts only the rows that are shown, so the
                // numbers stay contiguous, such as "001", "002" and so on.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // 不是管理员的有效操作员数据绑定到界面
                    if (!"Y".Equals(dr["adminflag"]))
                    {
                        rowNo += 1;
                        shopsInfo = new ShopsInfo();

                        // Shops_Permission表
                        shopsInfo.ShopsPermission = new ShopsPermission();
                        // The (string) casts need each column to hold a string; a DBNull value
                        // would throw InvalidCastException.
                        shopsInfo.ShopsPermission.Realtimeviewflag = (string)dr["realtimeviewflag"];
                        shopsInfo.ShopsPermission.Datasearchflag = (string)dr["datasearchflag"];
                        shopsInfo.ShopsPermission.Statisticalreportsflag = (string)dr["statisticalreportsflag"];
                        shopsInfo.ShopsPermission.Exchangerateflag = (string)dr["exchangerateflag"];
                        shopsInfo.ShopsPermission.Fakenoteupdateflag = (string)dr["fakenoteupdateflag"];
                        shopsInfo.ShopsPermission.Fakenotemanagerflag = (string)dr["fakenotemanagerflag"];
                        shopsInfo.ShopsPermission.Specificfunctionflag = (string)dr["specificfunctionflag"];
                        shopsInfo.ShopsPermission.Softupdateflag = (string)dr["softupdateflag"];
                        shopsInfo.ShopsPermission.Shopsinfoflag = (string)dr["shopsinfoflag"];
                        shopsInfo.ShopsPermission.Machinemaintainflag = (string)dr["machinemaintainflag"];
                        shopsInfo.ShopsPermission.Permissionsettingflag = (string)dr["permissionsettingflag"];

                        // 操作员界面联动设置
                        shopsInfo.Operatorid = (string)dr["operatorid"];
                        shopsInfo.Nickname = (string)dr["nickname"];
                        shopsInfo.Password = (string)dr["password"];
                        shopsInfo.ViewRowNo = String.Format("{0:000}", rowNo);
                        shopsInfo.ViewPassword = "******";
                        // Uses the same flag order as btnAdd_Click, because each position maps to
                        // a PermissionType value.
                        shopsInfo.ViewPermissionList = getPermissionList(new String[] {(string)dr["realtimeviewflag"],
                                                                                           (string)dr["datasearchflag"],
                                                                                           (string)dr["statisticalreportsflag"],
                                                                                           (string)dr["exchangerateflag"],
                                                                                           (string)dr["fakenotemanagerflag"],
                                                                                           (string)dr["fakenoteupdateflag"],
                                                                                           (string)dr["machinemaintainflag"],
                                                                                           (string)dr["softupdateflag"],
                                                                                           (string)dr["specificfunctionflag"]});
                        listViewShops.Items.Add(shopsInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 删除操作员信息
        /// </summary>
        /// <param name="strOperatorid"></param>
        /// <returns></returns>
        private bool deleteShopsInfo(String strOperatorid)
        {
            // Returns true only when the transaction reports more than zero affected rows;
            // exceptions are logged and rethrown to the caller.
            bool retFlag = false;

            int result = 0;

            // 获取最新主机系统时间
            String sysDatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                // One parameter array serves both delete statements, which both bind @operatorid.
                SQLiteParameter[] args = { SQLiteDBManager.MakeSQLiteParameter("@operatorid", DbType.String, strOperatorid)};

                // The SQL text is the Hashtable key, so the two delete constants must differ;
                // Hashtable.Add throws ArgumentException on a duplicate key.
                Hashtable hash = new Hashtable();
                hash.Add(ConstsSQL.SQL_DELETE_SHOPSINFO, args);
                hash.Add(ConstsSQL.SQL_DELETE_SHOPSPERMISSION, args);
                // The third statement records sysDatetime as the TELLER_LASTCHANGE_TIME parameter;
                // it takes no SQL parameters, hence null.
                hash.Add(String.Format(ConstsSQL.SQL_UPDATE_PARAMETER, sysDatetime, SysParametersType.TELLER_LASTCHANGE_TIME), null);

                // 执行事物操作
                result = SQLiteDBManager.ExecuteSqlTran(hash);

                // After success, globals are reloaded first and then the teller list is synced, so
                // syncTeller and the device call see the updated parameters.
                if (result > 0)
                {
                    // 更新全局变量
                    GlobalValuesManager.setSysParametersToGlobal();

                    // 操作员删除成功！！
                    retFlag = true;

                    // 同步柜员特征列表
                    GlobalValuesManager.syncTeller();

                    // 大额模式下把柜员信息下传给机器（用Y标志自定义一个有效的时间戳）
                    if (GlobalValuesManager.isAllowTellerLogin())
                    {
                        // The device receives the same sysDatetime that was written to the
                        // database, so both carry one timestamp.
                        EvroRel.USBInterface.syncTeller(GlobalsVars.tellerList, sysDatetime);
                    }
                }
                else
                {
                    // 操作员删除失败！！
                    retFlag = false;
                }
            }
            catch (Exception ex)
            {
                // 操作员删除失败！！
                retFlag = false;
                // After logging, the exception propagates out through btnDelete_Click, which does
                // not catch it.
                log.Error("操作员信息删除失败！", ex);

                // 系统崩溃，联系管理员
                throw ex;
            }

            // A zero result from ExecuteSqlTran gives false without an exception.
            return retFlag;
        }

        /// <summary>
        /// 权限设置
        /// </summary>
        /// <param name="strPermission"></param>
        /// <returns></returns>
        private String getPermissionList(String[] strPermission)
        {
            // Joins the display names of the permissions with two spaces and starts a new line
            // after every fourth name; for example, six named entries give "A  B  C  D", a
            // newline, then "E  F".
            String retStr = "";
            String tmpStr = "";
            String blank = "  ";

            // 单行条目计数
            int itemLineCount = 0;

            if (strPermission == null || strPermission.Length == 0)
            {
                // Null or empty input gives an empty string.
                return retStr;
            }

            for (int i = 0; i < strPermission.Length; i++)
            {
                // Entries for which getPermissionName returns null or empty, as checked by
                // IsStrNullOrEmpty, add nothing and do not advance the per-line count.
                tmpStr = ConvertUtils.getPermissionName(strPermission[i], (CheckUtils.PermissionType)i);

                if (!CheckUtils.IsStrNullOrEmpty(tmpStr))
                {
                    if (itemLineCount == 0)
                    {
                        retStr += tmpStr;
                    }
                    else
                    {
                        retStr += blank + tmpStr;
                    }

                    itemLineCount++;

                    // 条目每行最多4个主要是为了显示的格式
                    if (itemLineCount % 4 == 0)
                    {
                        // Resetting the count means the first name on the next line gets no
                        // leading blank.
                        retStr += Environment.NewLine;
                        itemLineCount = 0;
                    }
                }
            }

            // Trim drops the trailing newline that is left when the count of names is a multiple
            // of 4.
            return retStr.Trim();
        }

        /// <summary>
        /// 获取柜员个数
        /// </summary>
        /// <returns></returns>
        private int getShopsCount()
        {
            // Returns the first column of the first row of SQL_COUNT_SHOP, 0 when there are no
            // rows, or -1 when the query throws.
            int rows = 0;
            try
            {
                DataSet ds = null;

                ds = SQLiteDBManager.Query(ConstsSQL.SQL_COUNT_SHOP);

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    rows = Convert.ToInt32(ds.Tables[0].Rows[0][0]);

                }
            }
            catch (Exception e)
            {
                log.Error("取得当前有效的操作员个数时出错：" + e.Message);
                rows = -1;
            }

            return rows;

        }
    }
}
