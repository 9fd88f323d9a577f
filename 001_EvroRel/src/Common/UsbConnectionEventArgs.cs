/*
 * Event data for a connection change: whether the counter is connected and its self-check fault
 * codes, both set once in the constructor.
 */
using System;
using System.Collections.Generic;

namespace EvroRel.Common
{
    /// <summary>
    /// 设备连接状态变化事件参数
    /// </summary>
    public class UsbConnectionEventArgs : EventArgs
    {
        public UsbConnectionEventArgs(List<int> selfCheckResult, bool isConnected)
        {
            // The list is kept by reference, so later changes to it show here.
            this.SelfCheckResult = selfCheckResult;
            this.isConnected = isConnected;
        }

        /// <summary>
        /// 自检故障代码，可为null
        /// </summary>
        public List<int> SelfCheckResult { get; private set; }

        public bool isConnected { get; private set; }
    }
}
