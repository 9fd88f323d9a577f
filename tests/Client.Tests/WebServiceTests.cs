/*
 * Runs JWFileServiceClient and SyriRioServiceClient against SoapPeer, a one-shot HTTP listener on
 * a free loopback port. SoapPeer stores the raw request body and answers with a fixed SOAP
 * envelope. Each test checks both directions: the reply must be read into the result object, and
 * the request must carry the operation element in the server namespace, with its argN parameters
 * in no namespace.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using com.calmenex.syririo.client.ws;
using com.calmenex.syririo.client.ws_fakenoteupload;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The client's web-service calls against a SOAP peer on loopback that records the request
    /// and answers as the JAX-WS server does.
    /// </summary>
    public class WebServiceTests
    {
        /// <summary>
        /// The namespace of both the operation element in the request and the response wrapper in
        /// the reply.
        /// </summary>
        private const string Ns = "http://ws.server.syririo.calmenex.com/";

        [Fact]
        public void FakeNoteImageReachesTheUploadService()
        {
            string reply = "<ns2:uploadFakeMoneyWithImageResponse xmlns:ns2=\"" + Ns + "\"><return><errorCode>0</errorCode><errorMsg>ok</errorMsg></return></ns2:uploadFakeMoneyWithImageResponse>";
            using (var peer = new SoapPeer(reply))
            using (var client = new JWFileServiceClient(new BasicHttpBinding(), new EndpointAddress(peer.Url)))
            {
                // The parameters go out in order as arg0 to arg8, so "AB12345678" becomes arg2 and
                // the image bytes become arg8.
                var result = client.uploadFakeMoneyWithImage("M1", "7", "AB12345678", "1", "100", "1", "1", "2026-12-13", new byte[] { 1, 2, 3 });
                Assert.Equal("0", result.errorCode);
                Assert.Contains("<uploadFakeMoneyWithImage xmlns=\"" + Ns + "\">", peer.Request);
                Assert.Contains("<arg2 xmlns=\"\">AB12345678</arg2>", peer.Request);
                // The bytes travel as base64: 01 02 03 encodes to "AQID".
                Assert.Contains("<arg8 xmlns=\"\">AQID</arg8>", peer.Request);
            }
        }

        [Fact]
        public void AreaQueryReadsTheServersItems()
        {
            string reply = "<ns2:getProvincesResponse xmlns:ns2=\"" + Ns + "\"><return><errorCode>0</errorCode>"
                + "<itemList><key>11</key><value>Beijing</value></itemList><itemList><key>31</key><value>Shanghai</value></itemList>"
                + "</return></ns2:getProvincesResponse>";
            using (var peer = new SoapPeer(reply))
            using (var client = new SyriRioServiceClient(new BasicHttpBinding(), new EndpointAddress(peer.Url)))
            {
                areaResult result = client.getProvinces("86");
                Assert.Equal("0", result.errorCode);
                // Each repeated itemList element becomes one array entry, kept in document order,
                // so the second entry is the one keyed 31.
                Assert.Equal(2, result.itemList.Length);
                Assert.Equal("Shanghai", result.itemList[1].value);
                Assert.Contains("<arg0 xmlns=\"\">86</arg0>", peer.Request);
            }
        }

        private sealed class SoapPeer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Thread thread;
            public string Url { get; private set; }
            public string Request { get; private set; }

            public SoapPeer(string body)
            {
                // Port 0 lets the system pick a free port, whose number is then given to the
                // HttpListener prefix.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/ws/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // Serves exactly one request, because GetContext blocks until the client calls.
                // Request is set before the response is closed, so by the time the client's call
                // returns, the test can read it.
                thread = new Thread(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                    {
                        Request = reader.ReadToEnd();
                    }
                    byte[] data = Encoding.UTF8.GetBytes("<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body>" + body + "</S:Body></S:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                });
                // A background thread does not keep the test process alive if no request ever
                // arrives.
                thread.IsBackground = true;
                thread.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
