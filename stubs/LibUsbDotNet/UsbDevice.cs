// Stand-in for the LibUsbDotNet library (USB access through libusb/WinUSB), which is not served here.
// It holds only the members EvroRel calls; the one device it lists is the simulated counter of this folder.
using System;
using System.Collections.Generic;
using LibUsbDotNet.Main;
using LibUsbDotNet.Simulation;

namespace LibUsbDotNet
{
    /// <summary>
    /// An opened USB device.
    /// </summary>
    public abstract class UsbDevice
    {
        /// <summary>
        /// The devices plugged in now: the simulated counter, unless it was unplugged.
        /// </summary>
        public static UsbRegDeviceList AllDevices
        {
            get
            {
                List<UsbRegistry> devices = new List<UsbRegistry>();
                if (SimulatedCounter.Device.IsPlugged)
                {
                    devices.Add(SimulatedCounter.Device);
                }
                return new UsbRegDeviceList(devices);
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
