namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the message command (JSON): the message the server pushes.
    /// </summary>
    public class AnimateWindowInfo
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
