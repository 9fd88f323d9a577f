/*
 * Installs a process-wide check that accepts an HTTPS server's certificate only when validation
 * reported no SSL policy errors.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;


namespace com.calmenex.syririo.client.Net
{
    public static class CertificateUtil
    {
         public static void SetCertificatePolicy()
        {
            // 对服务器端证书进行有效性校验 
            ServicePointManager.ServerCertificateValidationCallback -= RemoteCertificateValidate;
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }


        //验证服务器证书回调函数 
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

    }
}
