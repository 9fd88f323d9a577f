/*
 * Event data for a handler of type UpdateEventHandler, carrying four arrays of wsItem for the
 * country, province, city and district levels. All four are set once in the constructor and
 * exposed through read-only properties; the arrays are stored by reference, so the receiver sees
 * the very arrays the sender passed in, and any of them may be null.
 */
using System;

namespace com.calmenex.syririo.client.UI.Login
{
    /// <summary>
    /// Handler signature used with UpdateEventArgs, following the usual sender plus event-data
    /// pattern.
    /// </summary>
    public delegate void UpdateEventHandler(object sender, UpdateEventArgs e);

    public class UpdateEventArgs : EventArgs
    {

        private com.calmenex.syririo.client.ws.wsItem[] countryList;
        private com.calmenex.syririo.client.ws.wsItem[] provinceList;
        private com.calmenex.syririo.client.ws.wsItem[] cityList;
        private com.calmenex.syririo.client.ws.wsItem[] districtList;

        public com.calmenex.syririo.client.ws.wsItem[] CountryList
        {
            get { return countryList; }
        }

        public com.calmenex.syririo.client.ws.wsItem[] ProvinceList
        {
            get { return provinceList; }
        }

        public com.calmenex.syririo.client.ws.wsItem[] CityList
        {
            get { return cityList; }
        }

        public com.calmenex.syririo.client.ws.wsItem[] DistrictList
        {
            get { return districtList; }
        }

        public UpdateEventArgs(com.calmenex.syririo.client.ws.wsItem[] countryList,
            com.calmenex.syririo.client.ws.wsItem[ ]provinceList,
            com.calmenex.syririo.client.ws.wsItem[ ]cityList,
            com.calmenex.syririo.client.ws.wsItem[ ]districtList)
        {
            // Assigns the caller's array references as they are; nothing is copied or checked for
            // null.
            this.countryList = countryList;
            this.provinceList = provinceList;
            this.cityList = cityList;
            this.districtList = districtList;
        }
    }
}
