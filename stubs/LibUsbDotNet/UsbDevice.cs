// Stand-in for the LibUsbDotNet library (USB access through libusb/WinUSB), which is not served here.
// It holds only the members EvroRel calls; the devices it lists are the simulated ones in this folder.
using System;
using System.Collections.Generic;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    /// <summary>
    /// An opened USB device.
    /// </summary>
    public abstract class UsbDevice
    {
        private static readonly List<UsbRegistry> registered = new List<UsbRegistry>();

        /// <summary>
        /// The devices plugged in now.
        /// </summary>
        public static UsbRegDeviceList AllDevices
        {
            get
            {
                lock (registered)
                {
                    return new UsbRegDeviceList(registered.FindAll(r => r.IsPlugged));
                }
            }
        }

        /// <summary>
        /// Makes a device known to AllDevices.
        /// </summary>
        public static void Register(UsbRegistry device)
        {
            lock (registered)
            {
                if (!registered.Contains(device))
                {
                    registered.Add(device);
                }
            }
        }

        public abstract UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID, int readBufferSize, EndpointType endpointType);

        public abstract UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID, EndpointType endpointType);

        public abstract bool Close();
    }

    public abstract class UsbEndpointBase : IDisposable
    {
        public abstract bool Reset();

        public abstract void Dispose();
    }

    /// <summary>
    /// Raises DataReceived for each chunk the device sends, while DataReceivedEnabled is set.
    /// </summary>
    public abstract class UsbEndpointReader : UsbEndpointBase
    {
        public bool DataReceivedEnabled { get; set; }

        public event EventHandler<EndpointDataEventArgs> DataReceived;

        protected void OnDataReceived(byte[] buffer, int count)
        {
            EventHandler<EndpointDataEventArgs> handler = DataReceived;
            if (DataReceivedEnabled && handler != null)
            {
                handler(this, new EndpointDataEventArgs(buffer, count));
            }
        }
    }

    public abstract class UsbEndpointWriter : UsbEndpointBase
    {
        public abstract ErrorCode Write(byte[] buffer, int timeout, out int transferLength);
    }
}
