// Stand-in for the LibUsbDotNet library (USB access through libusb/WinUSB): plug and unplug notices.
// The simulated devices of this folder raise them through DeviceNotifier.Raise.
using System;
using System.Collections.Generic;
using LibUsbDotNet.DeviceNotify.Info;
using LibUsbDotNet.Main;

namespace LibUsbDotNet.DeviceNotify
{
    public enum EventType
    {
        DeviceArrival,
        DeviceRemoveComplete,
    }

    public class DeviceNotifyEventArgs : EventArgs
    {
        public DeviceNotifyEventArgs(EventType eventType, IUsbDeviceNotifyInfo device)
        {
            EventType = eventType;
            Device = device;
        }

        public EventType EventType { get; private set; }

        public IUsbDeviceNotifyInfo Device { get; private set; }
    }

    public interface IDeviceNotifier
    {
        bool Enabled { get; set; }

        event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
    }

    /// <summary>
    /// The notifiers opened here hear only what DeviceNotifier.Raise passes on and get no system
    /// device events, unlike the library's, which report the operating system's own plug and unplug
    /// notices.
    /// </summary>
    public static class DeviceNotifier
    {
        private static readonly List<Notifier> notifiers = new List<Notifier>();

        public static IDeviceNotifier OpenDeviceNotifier()
        {
            Notifier n = new Notifier();
            lock (notifiers)
            {
                notifiers.Add(n);
            }
            return n;
        }

        /// <summary>
        /// Tells every enabled notifier that a device came or went.
        /// </summary>
        public static void Raise(EventType eventType, IUsbDeviceNotifyInfo device)
        {
            List<Notifier> all;
            lock (notifiers)
            {
                all = new List<Notifier>(notifiers);
            }
            foreach (Notifier n in all)
            {
                n.Raise(new DeviceNotifyEventArgs(eventType, device));
            }
        }

        private class Notifier : IDeviceNotifier
        {
            public bool Enabled { get; set; }

            public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;

            public void Raise(DeviceNotifyEventArgs e)
            {
                EventHandler<DeviceNotifyEventArgs> handler = OnDeviceNotify;
                if (Enabled && handler != null)
                {
                    handler(this, e);
                }
            }
        }
    }
}

namespace LibUsbDotNet.DeviceNotify.Info
{
    public interface IUsbDeviceNotifyInfo
    {
        int IdProduct { get; }

        int IdVendor { get; }

        UsbSymbolicName SymbolicName { get; }
    }
}
