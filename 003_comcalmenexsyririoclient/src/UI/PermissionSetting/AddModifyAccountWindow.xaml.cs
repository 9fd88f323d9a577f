/*
 * Dialog that adds a new operator account or edits an existing one, storing login data and
 * per-feature permission flags in the local SQLite database. The constructor picks the mode from
 * whether a record is passed and fills the form. Save trims and lowercases the ID, runs
 * checkInput, and when adding checks that the ID is unused; it then calls insertUpdateShopsInfo
 * with the insert or the update statement pair. That method hands the account row, the permission
 * row and a last-change timestamp parameter to one ExecuteSqlTran call. On success it refreshes
 * the global parameters and teller list and, when teller login is allowed, pushes the list to the
 * USB interface.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.UI.PermissionSetting
{
    /// <summary>
    /// AddModifyAccountWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AddModifyAccountWindow : Window
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// True when no existing record was passed; selects the insert statement pair and turns on
        /// the duplicate-ID check in btnSave_Click.
        /// </summary>
        private bool isAdd;

        public AddModifyAccountWindow(ShopsInfo selectData, double top, double left)
        {
            InitializeComponent();
            // Centres the dialog over a 900 x 672 area whose top-left corner is the given top and
            // left.
            Top = top + (672 - Height) / 2;
            Left = left + (900 - Width) / 2;
            if (selectData != null)
            {
                lblTitle.Content = ConvertUtils.GetResource("PERMISSIONSETTING_TITLE_MODIFY");
                Title = ConvertUtils.GetResource("PERMISSIONSETTING_TITLE_MODIFY");
                isAdd = false;
                // The operator ID names the row being updated, so it is locked in modify mode.
                txtOperatorID.IsEnabled = false;

                txtOperatorID.Text = selectData.Operatorid;
                txtPassword.Text = selectData.Password;
                txtPassword.Focus();

                txtNickName.Text = selectData.Nickname;
                // Flags are stored as "Y" or "N"; any other value, including null, leaves the box
                // unchecked. selectData.ShopsPermission must be non-null here.
                cbRelTime.IsChecked = "Y".Equals(selectData.ShopsPermission.Realtimeviewflag);
                cbDataSearch.IsChecked = "Y".Equals(selectData.ShopsPermission.Datasearchflag);
                cbStatisticalReports.IsChecked = "Y".Equals(selectData.ShopsPermission.Statisticalreportsflag);
                cbExchangeRate.IsChecked = "Y".Equals(selectData.ShopsPermission.Exchangerateflag);
                cbFakeNoteUpdate.IsChecked = "Y".Equals(selectData.ShopsPermission.Fakenoteupdateflag);
                cbFakeNoteManager.IsChecked = "Y".Equals(selectData.ShopsPermission.Fakenotemanagerflag);
                cbSpecificfunction.IsChecked = "Y".Equals(selectData.ShopsPermission.Specificfunctionflag);
                cbSoftwareUpgrade.IsChecked = "Y".Equals(selectData.ShopsPermission.Softupdateflag);
                cbMachineMaintain.IsChecked = "Y".Equals(selectData.ShopsPermission.Machinemaintainflag);
            }
            else
            {
                lblTitle.Content = ConvertUtils.GetResource("PERMISSIONSETTING_TITLE_ADD");
                Title = ConvertUtils.GetResource("PERMISSIONSETTING_TITLE_ADD");
                isAdd = true;
                txtOperatorID.IsEnabled = true;
                txtOperatorID.Focus();
            }
            // Runs after both branches, so real-time view is always checked and locked, and the
            // saved realtimeviewflag is always "Y".
            cbRelTime.IsChecked = true;
            cbRelTime.IsEnabled = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult tells the code that opened the dialog with ShowDialog that it
            // was cancelled.
            this.DialogResult = false;
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this handler's event guarantees; it
            // lets the window be moved by dragging it.
            DragMove();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The normalized ID is written back to the text box, so validation, the duplicate
                // lookup and the stored value all use the same trimmed, lowercase text.
                txtOperatorID.Text = txtOperatorID.Text.Trim().ToLower();
                if(this.checkInput())
                {
                    if (isAdd)
                    {
                        // The ID goes into the SQL text with single quotes doubled, so a quote in
                        // it stays inside the string literal.
                        string strSQL = string.Format(ConstsSQL.SQL_SELECT_EXIST_SHOPSINFO, txtOperatorID.Text.Replace("'", "''"));
                        if (SQLiteDBManager.Exists(strSQL))
                        {
                            // On a duplicate the dialog stays open with the ID selected for
                            // correction.
                            MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_SIGNUP_UNIQUE_ACCOUNT"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                            txtOperatorID.SelectAll();
                            txtOperatorID.Focus();
                            return;
                        }


                        // The add and modify paths differ only in the statement pair handed to
                        // insertUpdateShopsInfo.
                        insertUpdateShopsInfo(ConstsSQL.SQL_INSERT_SHOPSINFO, ConstsSQL.SQL_INSERT_SHOPSPERMISSION);
                        MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_OPERATOR_ADD"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        insertUpdateShopsInfo(ConstsSQL.SQL_UPDATE_SHOPSINFO, ConstsSQL.SQL_UPDATE_SHOPSPERMISSION);
                        MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_OPERATOR_MODIFY"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    // Reached only when nothing threw; any exception goes to the catch, which logs
                    // it and leaves the dialog open.
                    this.DialogResult = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                log.Error("添加操作员失败！", ex);
            }
        }

        /// <summary>
        /// Returns true when the write reports more than 0 affected rows. On an exception it logs
        /// and rethrows, so the caller sees the failure instead of a false result.
        /// </summary>
        private bool insertUpdateShopsInfo(string strShopsinfoSQL, string strShopsPermissionSQL)
        {

            bool bret = false;
            int result = 0;
            try
            {

                string strUpdateDate;
                // One timestamp is used for the update date, the insert date, the teller
                // last-change parameter and the USB sync, so all of them match.
                strUpdateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // The same named parameters feed both the insert and the update statement. Profile
                // fields that are not on this form are written as empty strings, and the account
                // is always stored as valid, non-admin and without a kept password.
                SQLiteParameter[] shopsinfoParm = {
                    SQLiteDBManager.MakeSQLiteParameter("@operatorid", DbType.String, txtOperatorID.Text),
                    SQLiteDBManager.MakeSQLiteParameter("@nickname", DbType.String, txtNickName.Text.Trim()),
                    SQLiteDBManager.MakeSQLiteParameter("@password", DbType.String, txtPassword.Text),
                    SQLiteDBManager.MakeSQLiteParameter("@secretquestion", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@secretanswer", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@langcd", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@localcurrency", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@oftenusedtel", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@mobileno", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@oftenusedmail", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@shopsname", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@countrycd", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@province", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@city", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@district", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@provincename", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@cityname", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@districtname", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@street", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@keeppasswordflag", DbType.String, "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@clientid", DbType.String, ""),
                    SQLiteDBManager.MakeSQLiteParameter("@updatedate", DbType.String, strUpdateDate),
                    SQLiteDBManager.MakeSQLiteParameter("@adminflag", DbType.String, "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@validflag", DbType.String, "Y"),
                    SQLiteDBManager.MakeSQLiteParameter("@insertdate", DbType.String, strUpdateDate)
                };

                // Each checkbox becomes "Y" or "N", and IsChecked.Value needs a non-null state.
                // Permission-setting and shop-info rights are always "N" here, and the logged-in
                // operator is recorded as the one making the change.
                SQLiteParameter[] shopsPermissionParm = {
                    SQLiteDBManager.MakeSQLiteParameter("@operatorid", DbType.String, txtOperatorID.Text),
                    SQLiteDBManager.MakeSQLiteParameter("@realtimeviewflag", DbType.String, cbRelTime.IsChecked.Value ? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@datasearchflag", DbType.String, cbDataSearch.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@statisticalreportsflag", DbType.String, cbStatisticalReports.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@exchangerateflag", DbType.String, cbExchangeRate.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@FakeNotemanagerflag", DbType.String, cbFakeNoteManager.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@FakeNoteupdateflag", DbType.String, cbFakeNoteUpdate.IsChecked.Value ? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@specificfunctionflag", DbType.String, cbSpecificfunction.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@softupdateflag", DbType.String, cbSoftwareUpgrade.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@machinemaintainflag", DbType.String, cbMachineMaintain.IsChecked.Value? "Y" : "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@permissionsettingflag", DbType.String, "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@shopsinfoflag", DbType.String, "N"),
                    SQLiteDBManager.MakeSQLiteParameter("@updateoperatorid", DbType.String, GlobalsVars.LoginInfo.Operatorid),
                    SQLiteDBManager.MakeSQLiteParameter("@updatedate", DbType.String, strUpdateDate)
                };

                // Maps each SQL text to its parameters; the third statement has its values
                // formatted into the text, so it carries null instead of parameters.
                Hashtable ht = new Hashtable() 
                {                    
                    {strShopsinfoSQL, shopsinfoParm},
                    {strShopsPermissionSQL, shopsPermissionParm},
                    {string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, strUpdateDate, SysParametersType.TELLER_LASTCHANGE_TIME), null}//更新参数时间
                };
                // The follow-up refresh and sync run only when the write reports affected rows.
                result = SQLiteDBManager.ExecuteSqlTran(ht);
                if (result > 0)
                {
                    //更新全局参数变量
                    GlobalValuesManager.setSysParametersToGlobal();
                    bret = true;
                    //同步操作员信息
                    GlobalValuesManager.syncTeller();
                    //更新USB里的操作员信息
                    if(GlobalValuesManager.isAllowTellerLogin())
                    {
                        // Runs after syncTeller and sends GlobalsVars.tellerList along with the
                        // shared timestamp.
                        EvroRel.USBInterface.syncTeller(GlobalsVars.tellerList, strUpdateDate);
                    }
                }
                else
                {
                    bret = false;
                }
            }
            catch(Exception ex)
            {
                bret = false;
                log.Error("操作员信息登录失败！",ex);
                // Rethrown so that btnSave_Click's handler also logs it and keeps the dialog open.
                throw ex;
            }

            return bret;
        }

        private bool checkInput()
        {
            // Fields are checked in form order, and checking stops at the first failure, which
            // selects and focuses that field; true means all three passed.
            bool b = true;

            //操作ID(长度6～20；半角英文数字或邮箱地址)
            string strOperatorID = this.txtOperatorID.Text;
            string strOperatorName = ConvertUtils.GetResource("PERMISSIONSETTING_OPERATORID");
            int iMinLength = 6;
            int iMaxLength = 20;
            // Each call takes the value, a localized field name, the length bounds and the check
            // types to apply; the ID checked here is the trimmed, lowercase text set by
            // btnSave_Click.
            b = CheckUtils.checkData(strOperatorID, strOperatorName, iMinLength, iMaxLength,
                CheckUtils.CheckType.IsNull,
                CheckUtils.CheckType.IsNormalCharOrValidEmail,
                CheckUtils.CheckType.IsLengthStr
                );
            if (!b)
            {
                this.txtOperatorID.SelectAll();
                this.txtOperatorID.Focus();
                return false;
            }

            //操作员昵称(长度1～16)
            string strNickName = this.txtNickName.Text;
            string strNeedOperator = ConvertUtils.GetResource("PERMISSIONSETTING_NICKNAME");
            iMinLength = 1;
            iMaxLength = 16;
            // The nickname is checked as typed but trimmed when saved.
            b = CheckUtils.checkData(strNickName, strNeedOperator, iMinLength, iMaxLength,
                CheckUtils.CheckType.IsNull,
                CheckUtils.CheckType.IsNormalChineseChar,
                CheckUtils.CheckType.IsLengthStr
                );
            if (!b)
            {
                this.txtNickName.SelectAll();
                this.txtNickName.Focus();
                return false;
            }

            //登录密码(长度6～8；只能为数字)
            string strPassword = this.txtPassword.Text;
            string strNeedOperatorPassword = ConvertUtils.GetResource("PERMISSIONSETTING_PASSWORD");
            iMinLength = 6;
            iMaxLength = 8;
            // The password is checked and saved exactly as typed, with no trimming.
            b = CheckUtils.checkData(strPassword, strNeedOperatorPassword, iMinLength, iMaxLength,
                CheckUtils.CheckType.IsNull,
                CheckUtils.CheckType.IsOnlyNumberPassword,
                CheckUtils.CheckType.IsOnlyNumberPasswordLength
                );
            if (!b)
            {
                this.txtPassword.SelectAll();
                this.txtPassword.Focus();
                return false;
            }
            return b;
        }

        private void cbRelTime_GotFocus(object sender, RoutedEventArgs e)
        {
            CheckBox cbRelTime = sender as CheckBox;
            // Colours the focused checkbox with an RGB 21, 140, 183 brush, and the lost-focus
            // handler restores black; both act on sender, so they work for any checkbox wired to
            // them.
            cbRelTime.Foreground = new SolidColorBrush(Color.FromRgb(21, 140, 183));
        }

        private void cbRelTime_LostFocus(object sender, RoutedEventArgs e)
        {
            CheckBox cbRelTime = sender as CheckBox;
            cbRelTime.Foreground = Brushes.Black;
        }

    }
}
