/*
 * Provides a dialog that creates or edits one blacklist entry: an alarm name, a prompt text and up
 * to 50 note serial numbers. The constructor fixes the mode. In MODIFY mode it also fills the
 * fields from a FakeManagerInfo and keeps the original serial list. The save handler splits,
 * uppercases and dedupes the serials, then checks the name and every serial against SQLite. Only
 * after every check passes does it submit all statements in one SQLiteDBManager call and reload
 * the global blacklist. In MODIFY mode, serials dropped from the entry are also handed to
 * CommonFunction.UpdateTrendBlackList.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;


namespace com.calmenex.syririo.client.UI.FakeNoteManager {
    /// <summary>
    /// AddModifyFakeNoteWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class AddModifyFakeNoteWindow : Window {

        /// <summary>
        /// Set only in MODIFY mode. It excludes the current entry from the duplicate checks and is
        /// the key for its update, delete and re-insert statements.
        /// </summary>
        private int alarmID;
        private string strMode;//"ADD"、"MODIFY"
        /// <summary>
        /// Serials as loaded in MODIFY mode, split with the same separators as the save handler; it
        /// stays null in ADD mode and is read only on the MODIFY path.
        /// </summary>
        private string[] lastCurrencyNo;
        public AddModifyFakeNoteWindow(string strModeChoose, FakeManagerInfo pInfo, double top, double left) {
            InitializeComponent();
            // Centers the dialog inside a 900x672 area whose top-left corner is (left, top). For
            // example, Height 400 and top 100 give Top = 100 + (672 - 400) / 2 = 236.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;
            strMode = strModeChoose;
            if ("ADD".Equals(strMode)) {
                winFakeNote.Title = String.Format(ConvertUtils.GetResource("FAKEMMANAGER_ADDMODIFYBLACKLIST"),ConvertUtils.GetResource("FAKEMMANAGER_ADD"));
                lblTitle.Content = String.Format(ConvertUtils.GetResource("FAKEMMANAGER_ADDMODIFYBLACKLIST"), ConvertUtils.GetResource("FAKEMMANAGER_ADD"));
            }
            else if ("MODIFY".Equals(strMode)) {
                winFakeNote.Title = String.Format(ConvertUtils.GetResource("FAKEMMANAGER_ADDMODIFYBLACKLIST"), ConvertUtils.GetResource("FAKEMMANAGER_MODIFY"));
                lblTitle.Content = String.Format(ConvertUtils.GetResource("FAKEMMANAGER_ADDMODIFYBLACKLIST"), ConvertUtils.GetResource("FAKEMMANAGER_MODIFY"));
                alarmID = pInfo.AlarmID;
                txtAlarmName.Text = pInfo.AlarmName;
                txtAlarmPrompt.Text = pInfo.AlarmPrompt;
                txtCurrencyNOBlacklist.Text = pInfo.CurrencyNO;
                // Kept so that, after saving, the serials removed from this entry can be found by
                // comparing against the new list.
                lastCurrencyNo = pInfo.CurrencyNO.Split(new char[] { ' ', ',', '，', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            txtAlarmName.Focus();
        }
        private void btnAddModifyFakeNoteWindow_CloseButton_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal built with
        /// string.Format; for example, O'K becomes O''K. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Validation runs in a fixed order and the first failure shows a message and returns,
        /// leaving the dialog open. No statement is sent to the database until every check has
        /// passed.
        /// </summary>
        private void btnAddModifyFakeNoteWindow_SaveButton_Click(object sender, RoutedEventArgs e) {
            //1.数据录入完整性校验:[1].名称不允许为空[2].提示语句不允许为空[3].假币冠字号不允许为空
            if (!CheckUtils.checkData(txtAlarmName.Text, ConvertUtils.GetResource("FAKEMMANAGER_ALARMNAME"), CheckUtils.CheckType.IsEmptyStringOrNull, CheckUtils.CheckType.IsNormalChineseChar)) return;
            // The prompt gets the same checks as the name: it must not be empty and must be normal
            // Chinese characters.
            if (!CheckUtils.checkData(txtAlarmPrompt.Text, ConvertUtils.GetResource("FAKEMMANAGER_ALARMPROMPT"), CheckUtils.CheckType.IsEmptyStringOrNull, CheckUtils.CheckType.IsNormalChineseChar)) return;

            // The whole text is uppercased before splitting on spaces, ASCII and full-width commas
            // and line breaks. For example, "ab12, cd34，ab12\n" gives AB12, CD34, AB12, which
            // Distinct reduces to AB12, CD34.
            string[] arrCurrencyNO = txtCurrencyNOBlacklist.Text.ToUpper().Split(new char[] { ' ', ',', '，', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var arrCurrencyNOD = arrCurrencyNO.Distinct().ToArray();//去除重复的纸币冠字号
            // Distinct().ToArray() returns an empty array when the box holds only separators, so
            // that is the case this catches.
            if (arrCurrencyNOD == null || arrCurrencyNOD.LongLength == 0) {
                MessageBox.Show(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNOSHOULDNOTBENULL"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The limit counts unique serials after deduplication, so 60 tokens that collapse to
            // 50 distinct ones pass.
            if (arrCurrencyNOD.LongLength > 50) {
                MessageBox.Show(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNOLESSFIFTY"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if ("ADD".Equals(strMode)) {
                //2.1 校验名称是否重复
                DataSet dsAlramName = SQLiteDBManager.Query(string.Format(ConstsSQL.SQL_SELECT_ISNAMEEXIST, EscapeSql(txtAlarmName.Text.ToUpper())));
                // The name is looked up uppercased; any returned row means the name is taken.
                if (dsAlramName.Tables[0].Rows.Count > 0) {
                    MessageBox.Show(string.Format(ConvertUtils.GetResource("FAKEMMANAGER_ALRAMNAMEEXIST"), txtAlarmName.Text), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                //2.2 校验各个冠字号是否有重复，对字母做大写处理
                for (int i = 0; i < arrCurrencyNOD.LongLength; i++) {
                    //将冠字号字母转换为大写字母
                    arrCurrencyNOD[i] = arrCurrencyNOD[i].ToUpper();
                    //2.3 校验冠字号格式
                    bool isCurrencyNoFormatOk = CheckUtils.IsCurrencyNo(arrCurrencyNOD[i]);
                    // The first serial with a bad format aborts the save, and nothing has been
                    // written yet.
                    if (!isCurrencyNoFormatOk) {
                        MessageBox.Show(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNO_LEN_ERR"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    // In ADD mode a serial must not appear in any existing entry.
                    string sqlisCurrencyNOexist = string.Format(ConstsSQL.SQL_SELECT_IS_CURRENCYNO_EXIST, EscapeSql(arrCurrencyNOD[i]));
                    DataSet dsisCurrencyNOexist = SQLiteDBManager.Query(sqlisCurrencyNOexist);
                    if (dsisCurrencyNOexist.Tables[0].Rows.Count > 0) {
                        MessageBox.Show(String.Format(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNOISALREADYEXIST"), arrCurrencyNOD[i]), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                }

                //---------数据库操作---begin---------------------------------------------
                int cnt = 0;
                // Separators in the name or prompt text are left untouched; only the serial list
                // is split.
                string strInsertAlarminfo = "";
                string strInsertBlackCurrency = "";
                System.Collections.ArrayList listSqlInsertBlackCurrency = new System.Collections.ArrayList();

                // Builds the parent row insert; the child rows need the id this insert creates.
                strInsertAlarminfo = string.Format(ConstsSQL.SQL_INSERT_ITEM_INTO_BLACKLIST, EscapeSql(txtAlarmName.Text.ToString()), EscapeSql(txtAlarmPrompt.Text.ToString()));

                foreach (string item in arrCurrencyNOD) {
                    // The id is not known yet, so each child insert carries the token "@alarmid".
                    // The same token goes to ExecuteSqlTranWithMainInsert together with the parent
                    // insert.
                    strInsertBlackCurrency = string.Format(ConstsSQL.SQL_INSERT_ITEM_CURRENCYBLACKLIST, "@alarmid", EscapeSql(item));
                    listSqlInsertBlackCurrency.Add(strInsertBlackCurrency);
                }
                SQLiteDBManager.ExecuteSqlTranWithMainInsert(null, strInsertAlarminfo, "@alarmid", listSqlInsertBlackCurrency, out cnt);
                #region 把数据更新到全局变量中
                // Reloads the blacklist held in global state after the write, so the new entry is
                // used without a restart.
                GlobalValuesManager.setBlackWaringInfoToGlobal();
                #endregion
                //---------数据库操作---end-----------------------------------------------
            } else if ("MODIFY".Equals(strMode)) {

                //2.1 校验名称是否重复 #当前修改项除外
                DataSet dsAlramName = SQLiteDBManager.Query(string.Format(ConstsSQL.SQL_SELECT_ISNAMEEXIST_MMODIFY, EscapeSql(txtAlarmName.Text.ToUpper()), this.alarmID));
                // The query excludes this.alarmID, so keeping the entry's own name passes.
                if (dsAlramName.Tables[0].Rows.Count > 0) {
                    MessageBox.Show(string.Format(ConvertUtils.GetResource("FAKEMMANAGER_ALRAMNAMEEXIST"), txtAlarmName.Text), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                //2.2 校验各个冠字号是否有重复，对字母做大写处理
                for (int i = 0; i < arrCurrencyNOD.LongLength; i++) {
                    //将冠字号字母转换为大写字母
                    arrCurrencyNOD[i] = arrCurrencyNOD[i].ToUpper();
                    //2.3 校验冠字号格式
                    bool isCurrencyNoFormatOk = CheckUtils.IsCurrencyNo(arrCurrencyNOD[i]);
                    if (!isCurrencyNoFormatOk) {
                        MessageBox.Show(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNO_LEN_ERR"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    // Excludes the current entry, so its existing serials can be submitted again
                    // unchanged.
                    string sqlisCurrencyNOexist = string.Format(ConstsSQL.SQL_SELECT_IS_CURRENCYNO_EXIST_FOR_MODIFY, EscapeSql(arrCurrencyNOD[i]), this.alarmID);
                    DataSet dsisCurrencyNOexist = SQLiteDBManager.Query(sqlisCurrencyNOexist);
                    if (dsisCurrencyNOexist.Tables[0].Rows.Count > 0) {
                        MessageBox.Show(String.Format(ConvertUtils.GetResource("FAKEMMANAGER_CURRENCYNOISALREADYEXIST"), arrCurrencyNOD[i]), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                }

                //---------数据库操作---begin---------------------------------------------

                System.Collections.ArrayList list = new System.Collections.ArrayList();
                //2.1 更新报警信息表
                string sqlAlarm = string.Format(ConstsSQL.SQL_UPDATE_ITEM_IN_BLACKLIST, EscapeSql(txtAlarmName.Text), EscapeSql(txtAlarmPrompt.Text), this.alarmID);
                // The order matters: first update the entry, then delete all its old serials, then
                // insert the new set. Inserting before the delete would remove or duplicate the
                // kept serials.
                list.Add(sqlAlarm);
                //2.2 删除报警对应冠字号
                sqlAlarm = string.Format(ConstsSQL.SQL_DELETE_ORIGIN_BLACKCURRENCYLIST, alarmID);
                list.Add(sqlAlarm);
                //2.3 插入报警对应冠字号

                foreach (string item in arrCurrencyNOD) {
                    sqlAlarm = string.Format(ConstsSQL.SQL_INSERT_ITEM_CURRENCYBLACKLIST, alarmID, EscapeSql(item));
                    list.Add(sqlAlarm);
                }
                // All statements for the update go to ExecuteSqlTran in a single call.
                SQLiteDBManager.ExecuteSqlTran(list);
                #region 把数据更新到全局变量中
                GlobalValuesManager.setBlackWaringInfoToGlobal();
                #endregion
                #region 将修改的冠字号取出并从TrendBlackList中删除对应的冠字号
                // Lists the original serials missing from the new set. For example, old [A1, B2]
                // and new [B2, C3] give [A1], which is passed with true to UpdateTrendBlackList.
                var difference = lastCurrencyNo.Where(no => !arrCurrencyNOD.Contains(no)).ToList();
                if (difference.Count > 0) {
                    CommonFunction.UpdateTrendBlackList(true, difference);
                }
                #endregion
                //---------数据库操作---end-----------------------------------------------
            }
            // Reached only after a successful save; every validation failure returns earlier and
            // keeps the dialog open.
            this.Close();
        }


        /// <summary>
        /// Lets the user drag the window by pressing anywhere on it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.DragMove();
        }

        private void txtAlarmName_LostFocus(object sender, RoutedEventArgs e) {
            // Length is counted in bytes of the system default code page, so on a multi-byte code
            // page each Chinese character uses more than one of the 16 bytes.
            byte[] byteAlarmName = Encoding.Default.GetBytes(txtAlarmName.Text);
            if (byteAlarmName.Length > 16) {
                MessageBox.Show(ConvertUtils.GetResource("FAKEMMANAGER_INPUTLENGTH"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Too long a name is cleared entirely rather than cut down to 16 bytes.
                txtAlarmName.Clear();
            }
        }
    }
}
