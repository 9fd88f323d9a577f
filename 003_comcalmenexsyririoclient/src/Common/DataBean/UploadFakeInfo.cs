namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A suspect note with its files for upload: FileName holds the four images and the sensor
    /// text, the *Upload members the codes sent to the server.
    /// </summary>
    public class UploadFakeInfo : MoneyInfo
    {
        public string[] FileName { get; set; }
        public byte[] FileInfo { get; set; }
        public string UploadFlg { get; set; }
        public string SensorData { get; set; }
        public string CurrencyTypeUpload { get; set; }
        public string BusinessTypeUpload { get; set; }
        public string RealMoneyUpload { get; set; }
        public string WaringCodeUpload { get; set; }
    }
}
