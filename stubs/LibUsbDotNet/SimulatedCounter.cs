// Stand-in for the LibUsbDotNet library: a simulated A-type bill counter (VID 0x0483, PID 0x5751)
// behind the stand-in's UsbDevice. It takes the frames written to its 0x03 endpoint, answers on
// its 0x81 endpoint and keeps what it is told (SimulatedCounterProtocol.cs).
using System;
using System.Collections.Generic;
using System.Threading;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.DeviceNotify.Info;
using LibUsbDotNet.Main;

namespace LibUsbDotNet.Simulation
{
    public partial class SimulatedCounter : UsbRegistry, IUsbDeviceNotifyInfo
    {
        public const int VendorId = 0x0483;
        public const int ProductId = 0x5751;
        private const string Path = @"\\?\usb#vid_0483&pid_5751#sim00000001";

        /// <summary>
        /// The one counter plugged into this machine.
        /// </summary>
        public static readonly SimulatedCounter Device = new SimulatedCounter();

        private readonly object stateLock = new object();
        private readonly object outLock = new object();
        private readonly Queue<byte[]> outQueue = new Queue<byte[]>();
        private readonly HashSet<int> muted = new HashSet<int>();
        private volatile bool plugged = true;
        private Session session;

        private SimulatedCounter()
        {
            ChunkSize = 1024;
            resetSettings();
            Thread sender = new Thread(sendLoop);
            sender.IsBackground = true;
            sender.Name = "SimulatedCounter";
            sender.Start();
        }

        public override int Vid
        {
            get { return VendorId; }
        }

        public override int Pid
        {
            get { return ProductId; }
        }

        public override string SymbolicName
        {
            get { return Path; }
        }

        public bool IsPlugged
        {
            get { return plugged; }
        }

        int IUsbDeviceNotifyInfo.IdProduct
        {
            get { return ProductId; }
        }

        int IUsbDeviceNotifyInfo.IdVendor
        {
            get { return VendorId; }
        }

        UsbSymbolicName IUsbDeviceNotifyInfo.SymbolicName
        {
            get { return new UsbSymbolicName(Path); }
        }

        /// <summary>
        /// Largest piece one DataReceived event carries; a reply longer than that comes in several.
        /// </summary>
        public int ChunkSize { get; set; }

        private readonly Dictionary<int, byte[]> replyPrefix = new Dictionary<int, byte[]>();

        /// <summary>
        /// Raw bytes sent just before the next reply with this command code, as line noise would
        /// put them there.
        /// </summary>
        public void PrefixNextReply(int cmd, byte[] raw)
        {
            lock (outLock)
            {
                replyPrefix[cmd] = raw;
            }
        }

        /// <summary>
        /// A muted command is taken and never answered, as by a counter whose firmware hangs.
        /// </summary>
        public void Mute(int cmd, bool mute)
        {
            lock (muted)
            {
                if (mute)
                {
                    muted.Add(cmd);
                }
                else
                {
                    muted.Remove(cmd);
                }
            }
        }

        public void Unplug()
        {
            plugged = false;
            closeSession(session);
            DeviceNotifier.Raise(EventType.DeviceRemoveComplete, this);
        }

        public void Plug()
        {
            plugged = true;
            DeviceNotifier.Raise(EventType.DeviceArrival, this);
        }

        public override bool Open(out UsbDevice usbDevice)
        {
            usbDevice = null;
            if (!plugged)
            {
                return false;
            }
            Session s = new Session(this);
            lock (outLock)
            {
                outQueue.Clear();
                session = s;
            }
            usbDevice = s;
            return true;
        }

        private void closeSession(Session s)
        {
            lock (outLock)
            {
                if (s != null && session == s)
                {
                    session = null;
                    outQueue.Clear();
                }
            }
        }

        /// <summary>
        /// Takes every whole frame in the written bytes; the request checksum is not checked.
        /// </summary>
        private void received(byte[] buffer)
        {
            int p = 0;
            while (p + 10 <= buffer.Length)
            {
                int len = BitConverter.ToUInt16(buffer, p + 4);
                if (buffer[p] != 0x3C || buffer[p + 1] != 0x3C || len < 10 || p + len > buffer.Length)
                {
                    return;
                }
                int cmd = BitConverter.ToUInt16(buffer, p + 2);
                byte[] payload = new byte[len - 10];
                Array.Copy(buffer, p + 6, payload, 0, payload.Length);
                p += len;
                lock (muted)
                {
                    if (muted.Contains(cmd))
                    {
                        continue;
                    }
                }
                lock (stateLock)
                {
                    handle(cmd, payload);
                }
            }
        }

        /// <summary>
        /// Queues one frame, cut into ChunkSize pieces, for the 0x81 endpoint.
        /// </summary>
        private void reply(int cmd, byte[] payload)
        {
            int len = payload.Length + 10;
            byte[] frame = new byte[len];
            frame[0] = 0x3C;
            frame[1] = 0x3C;
            Array.Copy(BitConverter.GetBytes((ushort)cmd), 0, frame, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)len), 0, frame, 4, 2);
            Array.Copy(payload, 0, frame, 6, payload.Length);
            ushort check = 0;
            for (int i = 2; i < len - 4; i++)
            {
                check += frame[i];
            }
            Array.Copy(BitConverter.GetBytes(check), 0, frame, len - 4, 2);
            frame[len - 2] = 0x3E;
            frame[len - 1] = 0x3E;

            lock (outLock)
            {
                byte[] prefix;
                if (replyPrefix.TryGetValue(cmd, out prefix))
                {
                    outQueue.Enqueue(prefix);
                    replyPrefix.Remove(cmd);
                }
                for (int p = 0; p < len; p += ChunkSize)
                {
                    byte[] chunk = new byte[Math.Min(ChunkSize, len - p)];
                    Array.Copy(frame, p, chunk, 0, chunk.Length);
                    outQueue.Enqueue(chunk);
                }
                Monitor.Pulse(outLock);
            }
        }

        private void sendLoop()
        {
            while (true)
            {
                byte[] chunk;
                Session s;
                lock (outLock)
                {
                    while (outQueue.Count == 0)
                    {
                        Monitor.Wait(outLock);
                    }
                    chunk = outQueue.Dequeue();
                    s = session;
                }
                if (s != null && s.BulkReader != null)
                {
                    try
                    {
                        s.BulkReader.Deliver(chunk);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("SimulatedCounter: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The counter as one host has opened it.
        /// </summary>
        private class Session : UsbDevice
        {
            private readonly SimulatedCounter counter;

            public Session(SimulatedCounter counter)
            {
                this.counter = counter;
            }

            public Reader BulkReader { get; private set; }

            public bool IsOpen
            {
                get { return counter.plugged && counter.session == this; }
            }

            /// <summary>
            /// readBufferSize and endpointType are ignored here and the reply pieces are sized by
            /// the counter's ChunkSize, unlike the library, which reads with the buffer size passed
            /// in.
            /// </summary>
            public override UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID, int readBufferSize, EndpointType endpointType)
            {
                Reader r = new Reader(this);
                // Only the bulk endpoint carries replies; the interrupt endpoint stays silent.
                if (readEndpointID == ReadEndpointID.Ep01)
                {
                    BulkReader = r;
                }
                return r;
            }

            public override UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID, EndpointType endpointType)
            {
                return new Writer(this);
            }

            public override bool Close()
            {
                counter.closeSession(this);
                return true;
            }

            public void Write(byte[] buffer)
            {
                counter.received(buffer);
            }
        }

        private class Reader : UsbEndpointReader
        {
            private readonly Session session;
            private bool disposed;

            public Reader(Session session)
            {
                this.session = session;
            }

            public void Deliver(byte[] chunk)
            {
                if (!disposed)
                {
                    OnDataReceived(chunk, chunk.Length);
                }
            }

            /// <summary>
            /// Reset resets nothing here and only reports whether this session is still the open
            /// one, where the library's Reset resets the endpoint.
            /// </summary>
            public override bool Reset()
            {
                return session.IsOpen;
            }

            public override void Dispose()
            {
                disposed = true;
            }
        }

        private class Writer : UsbEndpointWriter
        {
            private readonly Session session;
            private bool disposed;

            public Writer(Session session)
            {
                this.session = session;
            }

            /// <summary>
            /// The timeout is ignored: the bytes reach the simulated counter within this call and
            /// always count as fully sent, unlike the library, whose write waits up to timeout
            /// milliseconds for the USB transfer.
            /// </summary>
            public override ErrorCode Write(byte[] buffer, int timeout, out int transferLength)
            {
                transferLength = 0;
                if (disposed || !session.IsOpen)
                {
                    return ErrorCode.DeviceNotOpen;
                }
                session.Write(buffer);
                transferLength = buffer.Length;
                return ErrorCode.None;
            }

            /// <summary>
            /// As with the reader, Reset only reports whether the session is still open and clears
            /// nothing on the endpoint.
            /// </summary>
            public override bool Reset()
            {
                return session.IsOpen;
            }

            public override void Dispose()
            {
                disposed = true;
            }
        }
    }
}
