// Stand-in for the LibUsbDotNet library (USB access through libusb/WinUSB): the LibUsbDotNet.Main types EvroRel uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace LibUsbDotNet.Main
{
    public enum ErrorCode
    {
        None = 0,
        DeviceNotOpen,
    }

    /// <summary>
    /// Only Ep01 and Ep02 are named here, while the library's enum runs from Ep01 to Ep15 (0x81 to
    /// 0x8F), so no other read endpoint can be asked for.
    /// </summary>
    public enum ReadEndpointID : byte
    {
        Ep01 = 0x81,
        Ep02 = 0x82,
    }

    public enum WriteEndpointID : byte
    {
        Ep03 = 0x03,
    }

    public enum EndpointType : byte
    {
        Bulk,
        Interrupt,
    }

    public class EndpointDataEventArgs : EventArgs
    {
        public EndpointDataEventArgs(byte[] buffer, int count)
        {
            Buffer = buffer;
            Count = count;
        }

        public byte[] Buffer { get; private set; }

        public int Count { get; private set; }
    }

    public class UsbSymbolicName
    {
        public UsbSymbolicName(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
    }

    /// <summary>
    /// A device known to the system, opened or not.
    /// </summary>
    public abstract class UsbRegistry
    {
        public abstract int Vid { get; }

        public abstract int Pid { get; }

        public abstract string SymbolicName { get; }

        public abstract bool Open(out UsbDevice usbDevice);
    }

    public class UsbRegDeviceList : IEnumerable<UsbRegistry>
    {
        private readonly List<UsbRegistry> devices;

        public UsbRegDeviceList(IEnumerable<UsbRegistry> devices)
        {
            this.devices = new List<UsbRegistry>(devices);
        }

        public IEnumerator<UsbRegistry> GetEnumerator()
        {
            return devices.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return devices.GetEnumerator();
        }
    }
}
