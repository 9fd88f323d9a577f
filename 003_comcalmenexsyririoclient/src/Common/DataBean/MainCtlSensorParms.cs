using System.ComponentModel;

namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A control parameter of the counter. The lists show ParmsValue, which the buttons change.
    /// </summary>
    public class MainCtlSensorParms : INotifyPropertyChanged
    {
        private int parmsValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Category { get; set; }
        public int ParmsNum { get; set; }
        public string ParmsName { get; set; }

        public int ParmsValue
        {
            get { return parmsValue; }
            set
            {
                parmsValue = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ParmsValue"));
                }
            }
        }
    }
}
