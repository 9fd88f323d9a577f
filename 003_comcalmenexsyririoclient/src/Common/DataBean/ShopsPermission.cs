namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The menu permissions of an operator, each flag "Y" or "N".
    /// </summary>
    public class ShopsPermission
    {
        public string Operatorid { get; set; }
        public string Realtimeviewflag { get; set; }
        public string Datasearchflag { get; set; }
        public string Statisticalreportsflag { get; set; }
        public string Exchangerateflag { get; set; }
        public string Fakenotemanagerflag { get; set; }
        public string Fakenoteupdateflag { get; set; }
        public string Specificfunctionflag { get; set; }
        public string Softupdateflag { get; set; }
        public string Shopsinfoflag { get; set; }
        public string Machinemaintainflag { get; set; }
        public string Permissionsettingflag { get; set; }
    }
}
