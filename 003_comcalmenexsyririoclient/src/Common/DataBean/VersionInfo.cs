namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A row of the version control table.
    /// </summary>
    public class VersionInfo
    {
        public string machineid { get; set; }
        public string versiontype { get; set; }
        public string currenctversionno { get; set; }
        public string latestversionno { get; set; }
        public string releasedate { get; set; }
        public long commandid { get; set; }
        public string feedbackflag { get; set; }
        public string remark { get; set; }
    }
}
