/*
 * Runs a command sent down by the server on a worker thread and reports its outcome back through
 * the web service. Subclasses implement execute, returning "completed" on success or error text
 * otherwise; excuteCommand turns that result, or any thrown exception, into a status and error
 * pair.
 */
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using System;
using EvroRel;
using EvroRel.Common;

namespace com.calmenex.syririo.client.Net {
	internal abstract class CommandBase {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		/// <summary>
		/// 执行相关命令线程
		/// </summary>
		/// <param name="state">参数Bean</param>
		public void excuteCommand (object state) {
			log.Info("执行服务器下发命令开始！");
			string status = null;
			string err = null;
			// state must be a HeartBeatBean; any other object makes this cast throw, and the cast
			// sits outside the try block.
			HeartBeatBean HBbean = (HeartBeatBean)state;
			try {
				string result = this.execute (HBbean);
				if (result == "completed") {
					status = "completed";
				} else {
					status = "failed";
					err = result;
				}
			} catch (Exception e) {
				status = "failed";
				err = e.ToString ();
				log.Error ("执行服务器指令出错", e);
			}
			// 执行成功时不向服务器传送C0002、C0003、C0004、C0005、C0006、C0008(second阶段)命令执行结果
			if (status == "completed" && ("C0002".Equals (HBbean.commandcd) || "C0003".Equals (HBbean.commandcd) || "C0004".Equals (HBbean.commandcd) || "C0005".Equals (HBbean.commandcd) || "C0006".Equals (HBbean.commandcd) || ("C0008".Equals (HBbean.commandcd) && "second".Equals(Common.JSONSerializer.parse<Common.DataBean.DownloadClientBlackList> (HBbean.content).type)))) {
			} else {
				// Reached on any failure, and on success for every other command code; for
				// example, a completed C0008 whose content type is "first" is still reported.
				var webservice = new WebServiceUtils ();
				webservice.feedBackCommandResult (HBbean.commandid, HBbean.commandcd, status, err);
			}
			log.Info("执行服务器下发命令结束！");
		}

		protected CommandBase () { }
		public abstract string execute (HeartBeatBean data);
	}
}
