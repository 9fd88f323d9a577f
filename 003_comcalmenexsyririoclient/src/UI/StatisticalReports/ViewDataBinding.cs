/*
 * Holds one name and count pair for a statistics report binding, and raises PropertyChanged with
 * the property's name whenever either setter runs so that bound views can refresh.
 */
using System.ComponentModel;

namespace com.calmenex.syririo.client.UI.StatisticalReports
{
    /// <summary>
    /// 统计报表数据源
    /// </summary>
    public class ViewDataBinding : INotifyPropertyChanged
    {
        /// <summary>
        /// 名称
        /// </summary>
        private string strName;
        /// <summary>
        /// 数量
        /// </summary>
        private double dblCount;

        /// <summary>
        /// 获取,设置名称
        /// </summary>
        public string Name
        {
            get { return strName; }
            set
            {
                strName = value;
                this.RaisePropertyChangeEvent("Name");
            }
        }

        /// <summary>
        /// 获取,设置数量
        /// </summary>
        public double Count
        {
            get { return dblCount; }
            set
            {
                dblCount = value;
                this.RaisePropertyChangeEvent("Count");
            }
        }
        #region -- 数据改变事件触发 --

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChangeEvent(string propertyName)
        {
            // The null check skips raising the event when nothing is subscribed; the event still
            // fires on every set, even when the new value equals the old one.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
