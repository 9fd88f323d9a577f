/*
 * Adds credential headers to every outgoing service call: the admin operator id and password, a
 * local-clock tick time, and an MD5 token built from that time. The class serves as both endpoint
 * behavior and message inspector. Applying the behavior installs a new inspector on the client or
 * dispatch side, and only BeforeSendRequest does any work. The four values live in static fields,
 * so all instances share them.
 */
using com.calmenex.syririo.client.Common;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
namespace com.calmenex.syririo.client.ws {
	public class AuthenticationToken : IClientMessageInspector, IDispatchMessageInspector, IEndpointBehavior {

		/** 用户名 */
		private static string userName = "";

		/** 密码 */
		private static string password = "";

		/** 时间 */
		private static string time = "";

		/** 秘钥 */
		private static string token = "";

		/**
		 * 构造器
		 */
		public AuthenticationToken () {
			// do nothing.
		}
		public void AfterReceiveReply (ref Message reply, object correlationState) {
		}
		public object BeforeSendRequest (ref Message request, IClientChannel channel) {
			// Both admin values must be non-empty to be sent; otherwise the fixed text "dummy"
			// goes out as both the id and the password.
			if (GlobalsVars.AdminOperatorid != null && GlobalsVars.AdminOperatorid != "" && GlobalsVars.AdminPassword != null && GlobalsVars.AdminPassword != "") {
				UserName = GlobalsVars.AdminOperatorid;
				PassWord = GlobalsVars.AdminPassword;
			} else {
				UserName = "dummy";
				PassWord = "dummy";
			}

			// The local clock's tick count is written as a decimal string. The same string feeds
			// the token, so the time header and the token come from one value.
			Time = DateTime.Now.Ticks.ToString ();


			//Token在客户端生成，由客户端时间加上固定后缀后取MD5，在服务端会取得同样的Token进行比对

			Token = ConvertUtils.MD5ToString (Time + "<TOKEN_SALT>");

			// All four headers share one namespace, the same one GetHeaderValue searches for on
			// the receiving side.
			MessageHeader messageHeaderUsername = MessageHeader.CreateHeader ("tnsxid", "http://ws.server.syririo.example/", UserName);
			MessageHeader messageHeaderPassword = MessageHeader.CreateHeader ("tnsxpwd", "http://ws.server.syririo.example/", PassWord);
			MessageHeader messageHeaderTime = MessageHeader.CreateHeader ("tnsxtime", "http://ws.server.syririo.example/", Time);
			MessageHeader messageHeaderToken = MessageHeader.CreateHeader ("tnsxtoken", "http://ws.server.syririo.example/", Token);

			request.Headers.Add (messageHeaderUsername);
			request.Headers.Add (messageHeaderPassword);
			request.Headers.Add (messageHeaderTime);
			request.Headers.Add (messageHeaderToken);
			// No correlation state is needed, since AfterReceiveReply does nothing.
			return null;
		}
		private string GetHeaderValue (string key) {
			int headerPosition = OperationContext.Current.IncomingMessageHeaders.FindHeader (key, "http://ws.server.syririo.example/");
			if (headerPosition >= 0) {

				return OperationContext.Current.IncomingMessageHeaders.GetHeader<string> (headerPosition).ToString ();
			} else {
				return null;
			}
		}

		public object AfterReceiveRequest (ref Message request, IClientChannel channel, InstanceContext instanceContext) {
			return null;
		}
		public void BeforeSendReply (ref Message reply, object correlationState) {
		}

		public void AddBindingParameters (ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) {
		}

		public void ApplyClientBehavior (ServiceEndpoint endpoint, ClientRuntime clientRuntime) {
			// Each endpoint gets its own inspector instance, though every instance shares the
			// static values.
			clientRuntime.MessageInspectors.Add (new AuthenticationToken ());
		}

		public void ApplyDispatchBehavior (ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) {
			// The dispatch-side inspector's hooks are empty, so incoming requests pass through
			// unchanged.
			endpointDispatcher.DispatchRuntime.MessageInspectors.Add (new AuthenticationToken ());
		}
		public void Validate (ServiceEndpoint endpoint) {
		}

		/** 用户名 */
		public string UserName {
			// Backed by a static field, so setting it on one instance changes it for all
			// instances.
			get {
				return userName;
			}
			set {
				userName = value;
			}
		}

		/** 密码 */
		public string PassWord {
			get {
				return password;
			}
			set {
				password = value;
			}
		}

		/** 秘钥 */
		public string Token {
			get {
				return token;
			}
			set {
				token = value;
			}
		}

		/** 时间 */
		public string Time {
			get {
				return time;
			}
			set {
				time = value;
			}
		}
	}
}
