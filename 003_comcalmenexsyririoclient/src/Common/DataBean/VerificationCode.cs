namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The data of a verification code mail.
    /// </summary>
    public class VerificationCode
    {
        public string Operatorid { get; set; }
        public string Mail { get; set; }
        public string VerifyCode { get; set; }
        public string Nickname { get; set; }
    }
}
