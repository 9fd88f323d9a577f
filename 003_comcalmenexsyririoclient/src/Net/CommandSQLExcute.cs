/*
 * Runs a batch of SQL statements sent by the server against the local SQLite store and uploads
 * what they produced. Query rows and the text of statements that changed rows are gathered into
 * one string array and sent as ExecuteSql feedback. The outcome of that send becomes the command
 * result.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using System;
using System.Collections;
using System.Text;
using EvroRel.Common;
namespace com.calmenex.syririo.client.Net {
	internal class CommandSQLExcute : CommandBase {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		/// <summary>
		/// SQL执行命令
		/// </summary>
		/// <param name="data">传入对象</param>
		public override string execute (HeartBeatBean data) {
			log.Info ("执行SQL下发命令开始！");
			// Each ';'-separated fragment is handled on its own. A fragment that contains "select"
			// anywhere, in any letter case, is run as a query.
			ArrayList sqlArray = new ArrayList (data.content.Split (';'));
			ArrayList arrayStr = new ArrayList ();
			bool parmsFlg = false;
			foreach (string sql in sqlArray) {
				if (sql.ToLower ().Contains ("select")) {
					var resDs = SQLiteDBManager.Query (sql);
					if (resDs != null && resDs.Tables.Count > 0 && resDs.Tables [0].Rows.Count > 0) {
						// Each row becomes its values joined with a trailing comma; for example,
						// the values 1 and "x" give "1,x,".
						foreach (System.Data.DataRow row in resDs.Tables [0].Rows) {
							Object[] objs = row.ItemArray;
							var rowString = new StringBuilder ();
							foreach (var obj in objs) {
								rowString.Append (Convert.ToString (obj));
								rowString.Append (",");
							}
							arrayStr.Add (rowString.ToString ());
						}
					}
				} else if (SQLiteDBManager.ExecuteSql (sql) > 0) {
					arrayStr.Add (sql);
					if (sql.ToLower ().Contains ("m_parameter")) {
						parmsFlg = true;
					}
				}
			}
			// Parameter-table changes are reloaded into the globals once, after all fragments have
			// run.
			if (parmsFlg) {
				GlobalValuesManager.setSysParametersToGlobal ();
			}
			var webservice = new WebServiceUtils ();
			ResultType resw;
			webservice.sendData (FeedBackCommandType.ExecuteSql, (string[])arrayStr.ToArray (typeof (string)), out resw);
			string result;
			if (resw == ResultType.COMPLETE) {
				result = "completed";
			} else {
				result = "failed";
			}
			log.Info ("执行SQL下发命令结束！");
			return result;
		}
	}
}
