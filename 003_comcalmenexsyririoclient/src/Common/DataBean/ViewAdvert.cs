namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An advert picture as shown in the advert views.
    /// </summary>
    public class ViewAdvert
    {
        public string AdvertViewCD { get; set; }
        public string AdvertImage { get; set; }
        public string NaviImageSelected { get; set; }
        public string NaviImageNotSelected { get; set; }
    }
}
