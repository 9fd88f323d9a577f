namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An operator account of the shop, with its permissions and the values the permission list
    /// shows.
    /// </summary>
    public class ShopsInfo
    {
        public string Operatorid { get; set; }
        public string Nickname { get; set; }
        public string Password { get; set; }
        public string Secretquestion { get; set; }
        public string Secretanswer { get; set; }
        public string Langcd { get; set; }
        public string Localcurrency { get; set; }
        public string Oftenusedtel { get; set; }
        public string Mobileno { get; set; }
        public string Oftenusedmail { get; set; }
        public string Shopsname { get; set; }
        public string Countrycd { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string ProvinceName { get; set; }
        public string CityName { get; set; }
        public string DistrictName { get; set; }
        public string Street { get; set; }
        public string Keeppasswordflag { get; set; }
        public string Clientid { get; set; }
        public string Updatedate { get; set; }
        public string Adminflag { get; set; }
        public string Validflag { get; set; }
        public string Insertdate { get; set; }
        public string machineCode { get; set; }
        public ShopsPermission ShopsPermission { get; set; }
        public string ViewRowNo { get; set; }
        public string ViewPassword { get; set; }
        public string ViewPermissionList { get; set; }
    }
}
