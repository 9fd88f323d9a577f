namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An advert of the advert table.
    /// </summary>
    public class AdvertInfo
    {
        public string AdvertViewCD { get; set; }
        public string AdvertName { get; set; }
        public string AdvertContent { get; set; }
        public string OpenURL { get; set; }
    }
}
