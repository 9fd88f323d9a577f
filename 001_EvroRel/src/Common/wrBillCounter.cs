/*
 * Drives one USB bill counter. It opens a bulk writer and two readers, pushes every received byte
 * into an 8192-byte ring buffer and scans that buffer for frames. A frame is two 60 bytes, a
 * two-byte command, a two-byte total length, the payload, and two 62 bytes at the end. Each
 * complete frame goes to the BillCounterTransferBase registered for its command through registCmd,
 * and frames whose command has no registration are dropped. open must run before any other method,
 * because it creates the dictionary, locks and buffers they use. Transfer classes send requests
 * with writeCmd and share TransferLock and isBusy to keep their exchanges apart.
 */
namespace EvroRel.Common
{
    using DataBeans;
    using LibUsbDotNet;
    using LibUsbDotNet.Main;
    using static myEnums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using EvroRel.UsbTransfer;

    public sealed class wrBillCounter
    {
        /// <summary>
        /// Starts unsignaled, so a WaitOne on it blocks until some caller sets it;
        /// imgAdvertisingTransfer waits on it before sending.
        /// </summary>
        public ManualResetEvent countingEvent = new ManualResetEvent(false);
        /// <summary>
        /// Ring-buffer position of the second 60 of the header being parsed. A frame with a bad
        /// trailer rewinds the read position to here, so the scan can restart inside that header.
        /// </summary>
        private int indexTmp;
        /// <summary>
        /// Transfers set this while they hold TransferLock, and fakeNoteImgUploadTransfer refuses
        /// to start while it is true.
        /// </summary>
        public bool isBusy;
        public bool isUpdateFlag;
        /// <summary>
        /// Endpoint addresses: 0x81 and 0x82 are IN endpoints 1 and 2 (bulk and interrupt), and 3
        /// is OUT endpoint 3. Each read can return up to 1024 bytes.
        /// </summary>
        private const int readBufferSize = 0x400;
        private const int readEp = 0x81;
        private const int interruptReadEp = 0x82;
        private const int writeEp = 3;
        public bool[] currencyType;
        public bool[] currencyTypeSwitch;
        public string machineNo;
        private LibUsbDotNet.UsbDevice usb;
        public string ctrlVersion;
        public string dispVersion;
        public string imagVersion;
        private LibUsbDotNet.UsbEndpointReader usbReader;
        private LibUsbDotNet.UsbEndpointReader usbInterruptReader;
        private LibUsbDotNet.UsbEndpointWriter usbWriter;
        private string symboName;

        #region Buffer handle

        /// <summary>
        /// Ring buffer of received bytes, 0x2000 (8192) long once open has run. bgetCmd and
        /// bgetLength hold the two command bytes and the two length bytes of the header in
        /// progress.
        /// </summary>
        private byte[] frameBuffer;
        private byte[] bgetLength;
        private byte[] bgetCmd;
        private int getLength;
        private int getCmd;
        private int _getIndex;
        /// <summary>
        /// Write position in frameBuffer. The setter wraps a value at or past the end by one buffer
        /// length and turns zero or negative values into 0, so 8192 becomes 0 and 8193 becomes 1,
        /// and callers can simply add 1.
        /// </summary>
        private int GetIndex
        {
            get
            {
                return _getIndex;
            }
            set
            {
                if (value > 0)
                {
                    _getIndex = value >= frameBuffer.Length ? value - frameBuffer.Length : value;
                }
                else
                {
                    _getIndex = 0;
                }
            }
        }
        private int _currentIndex;
        /// <summary>
        /// Read position of the frame scanner, wrapped the same way as GetIndex. When it equals
        /// GetIndex, every received byte has been consumed.
        /// </summary>
        private int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                if (value > 0)
                {
                    _currentIndex = value >= frameBuffer.Length ? value - frameBuffer.Length : value;
                }
                else
                {
                    _currentIndex = 0;
                }
            }
        }
        private object frameHandleLock;
        private FrameCheckState frameState;
        /// <summary>
        /// Maps a command number to the transfer that receives frames with that command; guarded by
        /// wrDicLock.
        /// </summary>
        private Dictionary<int, BillCounterTransferBase> transferDic;
        private object wrDicLock;
        private object transferLock;
        const int writeTimeOut = 1000;

        /// <summary>
        /// Handles data from both the bulk reader and the interrupt reader. frameHandleLock makes
        /// the two callbacks take turns, because they share the ring buffer, both positions and the
        /// parser state. Each byte is appended at GetIndex, then the scanner runs over everything
        /// not yet consumed.
        /// </summary>
        private void usbReader_DataReceived(object sender, EndpointDataEventArgs e)
        {
            lock (this.frameHandleLock)
            {
                if (e.Count > 0)
                {
                    for (int i = 0; i < e.Count; i++)
                    {
                        this.frameBuffer[this.GetIndex] = e.Buffer[i];
                        GetIndex += 1;
                    }
                    this.GetFrameHandle();
                }
            }
        }

        /// <summary>
        /// State machine that consumes bytes from CurrentIndex up to GetIndex, one header byte per
        /// step. It returns as soon as no unread byte remains or a frame body has not fully
        /// arrived. frameState, the header bytes and indexTmp persist between calls, so a frame
        /// split across several USB reads is completed on a later call.
        /// </summary>
        private void GetFrameHandle()
        {
            while (true)
            {
                if (this.CurrentIndex == this.GetIndex)
                {
                    return;
                }
                switch (this.frameState)
                {
                    case FrameCheckState.HandleStart:
                        // 60 is the frame start byte and two in a row are needed; a non-60 byte
                        // after the first one sends the scanner back to HandleStart.
                        if (this.frameBuffer[this.CurrentIndex] == 60)
                        {
                            this.frameState = FrameCheckState.OneMark;
                        }
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.OneMark:
                        if (this.frameBuffer[this.CurrentIndex] == 60)
                        {
                            this.indexTmp = this.CurrentIndex;
                            this.frameState = FrameCheckState.TwoMark;
                        }
                        else
                        {
                            this.frameState = FrameCheckState.HandleStart;
                        }
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.TwoMark:
                        this.frameState = FrameCheckState.CmdOne;
                        this.bgetCmd[0] = this.frameBuffer[this.CurrentIndex];
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.CmdOne:
                        this.frameState = FrameCheckState.CmdTwo;
                        this.bgetCmd[1] = this.frameBuffer[this.CurrentIndex];
                        // BitConverter uses the machine's byte order, so on a little-endian host
                        // the bytes 0x34 0x12 give 0x1234.
                        this.getCmd = BitConverter.ToUInt16(this.bgetCmd, 0);
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.CmdTwo:
                        this.frameState = FrameCheckState.LenghtOne;
                        this.bgetLength[0] = this.frameBuffer[this.CurrentIndex];
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.LenghtOne:
                        this.frameState = FrameCheckState.LenghtTwo;
                        this.bgetLength[1] = this.frameBuffer[this.CurrentIndex];
                        // The length is read as a signed 16-bit value, so a second byte of 0x80 or
                        // more gives a negative number that the next step rejects.
                        this.getLength = BitConverter.ToInt16(this.bgetLength, 0);
                        this.CurrentIndex += 1;
                        break;

                    case FrameCheckState.LenghtTwo:
                        // The length counts the whole frame, header and trailer included. A value
                        // under 12 or over 8192 cannot be a frame, and the scan restarts from the
                        // byte after the header without rewinding.
                        if (this.getLength > this.frameBuffer.Length || this.getLength < 12)
                        {
                            this.frameState = FrameCheckState.HandleStart;
                        }
                        else
                        {
                            // Six header bytes are already consumed, so getLength - 6 unread bytes
                            // must be present. When the read position is ahead of the write
                            // position, the unread data wraps. With CurrentIndex 8190, GetIndex 10
                            // and getLength 20 there are 10 + 8192 - 8190 = 12 bytes; 12 + 6 < 20,
                            // so it returns and stays in LenghtTwo until more data comes.
                            if (this.CurrentIndex > this.GetIndex)
                            {
                                if (this.getLength > (this.GetIndex + this.frameBuffer.Length - this.CurrentIndex + 6))
                                {
                                    return;
                                }
                            }
                            else if (this.getLength > ((this.GetIndex - this.CurrentIndex) + 6))
                            {
                                return;
                            }
                            // The header is rebuilt at the front of data, so a Frame's data holds
                            // the full frame from the first 60 to the last 62.
                            DataBeans.Frame frame = new DataBeans.Frame();
                            byte[] buffer = new byte[this.getLength];
                            frame.cmd = this.getCmd;
                            frame.length = this.getLength;
                            frame.data = buffer;
                            frame.data[0] = 60;
                            frame.data[1] = 60;
                            frame.data[2] = this.bgetCmd[0];
                            frame.data[3] = this.bgetCmd[1];
                            frame.data[4] = this.bgetLength[0];
                            frame.data[5] = this.bgetLength[1];
                            for (int i = 6; i < this.getLength; i++)
                            {
                                frame.data[i] = this.frameBuffer[this.CurrentIndex];
                                this.CurrentIndex += 1;
                            }
                            // 62 is the end byte, and both of the last two bytes must match before
                            // the frame is dispatched.
                            if ((frame.data[this.getLength - 1] == 62) && (frame.data[this.getLength - 2] == 62))
                            {
                                lock (this.wrDicLock)
                                {
                                    if (this.transferDic.Keys.Contains<int>(frame.cmd))
                                    {
                                        // setResult runs on the USB callback thread while both
                                        // frameHandleLock and wrDicLock are held.
                                        this.transferDic[frame.cmd].setResult(frame);
                                    }
                                }
                            }
                            else
                            {
                                // On a bad trailer, reading resumes at the second 60 of this
                                // header, so a real frame starting there or later is still found.
                                this.CurrentIndex = this.indexTmp;
                            }
                            this.frameState = FrameCheckState.HandleStart;
                        }
                        break;

                    default:
                        this.frameState = FrameCheckState.HandleStart;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Only stores the device and name; open does the setup.
        /// </summary>
        public wrBillCounter(LibUsbDotNet.UsbDevice usb, string symboName)
        {
            this.usb = usb;
            this.symboName = symboName;
        }

        /// <summary>
        /// Creates the locks, the dictionary and the ring buffer, opens the three endpoints and
        /// subscribes both readers to the same handler.
        /// </summary>
        public void open()
        {
            this.transferDic = new Dictionary<int, BillCounterTransferBase>();
            this.wrDicLock = new object();
            this.frameHandleLock = new object();
            this.transferLock = new object();
            this.usbReader = usb.OpenEndpointReader((ReadEndpointID)readEp, readBufferSize, EndpointType.Bulk);
            this.usbInterruptReader = usb.OpenEndpointReader((ReadEndpointID)interruptReadEp, readBufferSize, EndpointType.Interrupt);
            this.usbWriter = usb.OpenEndpointWriter((WriteEndpointID)writeEp, EndpointType.Bulk);
            this.frameState = FrameCheckState.HandleStart;

            this.frameBuffer = new byte[0x2000];
            this.bgetLength = new byte[2];
            this.bgetCmd = new byte[2];
            this.GetIndex = 0;
            this.CurrentIndex = 0;

            // The buffer, positions and parser state are set before reading is enabled and the
            // handlers are attached, because the handler uses them as soon as data arrives.
            this.usbReader.DataReceivedEnabled = true;
            this.usbReader.DataReceived += new EventHandler<EndpointDataEventArgs>(this.usbReader_DataReceived);
            this.usbInterruptReader.DataReceivedEnabled = true;
            this.usbInterruptReader.DataReceived += new EventHandler<EndpointDataEventArgs>(this.usbReader_DataReceived);
            this.usbReader.Reset();
            this.usbWriter.Reset();
            this.usbInterruptReader.Reset();
        }

        /// <summary>
        /// Disposes the bulk reader and writer and closes the device. The null checks let it run
        /// even if open never ran.
        /// </summary>
        public void close()
        {
            if (!object.ReferenceEquals(this.usbReader, null))
            {
                this.usbReader.Dispose();
            }
            if (!object.ReferenceEquals(this.usbWriter, null))
            {
                this.usbWriter.Dispose();
            }
            if (!object.ReferenceEquals(this.usb, null))
            {
                this.usb.Close();
            }
        }

        public void resetEp()
        {
            if (!object.ReferenceEquals(this.usbReader, null))
            {
                this.usbReader.Reset();
            }
            if (!object.ReferenceEquals(this.usbWriter, null))
            {
                this.usbWriter.Reset();
            }
        }

        /// <summary>
        /// Sends one complete frame on the bulk OUT endpoint with a 1000 ms timeout. It returns
        /// true only when the library reports no error and every byte was written. A null frame, an
        /// exception, an error code or a short write each return false after a console message.
        /// </summary>
        public bool writeCmd(byte[] cmd)
        {
            if (cmd == null)
            {
                return false;
            }
            int bytesWritten = 0;
            ErrorCode code = 0;
            try
            {
                code = this.usbWriter.Write(cmd, writeTimeOut, out bytesWritten);
            }
            catch (Exception e)
            {
                Console.WriteLine("writeCmd error:" + e.Message);
                return false;
            }
            if (code != ErrorCode.None)
            {
                Console.WriteLine("err:" + code.ToString());
                return false;
            }
            if (bytesWritten != cmd.Length)
            {
                Console.WriteLine(string.Format("length error:  cmdLen:{0},transLen:{1}", cmd.Length, bytesWritten));
                return false;
            }
            return true;
        }

        /// <summary>
        /// A command that is already registered keeps its first handler, and a second registration
        /// is ignored without notice. A transfer must therefore unregister before another one can
        /// take the command.
        /// </summary>
        public void registCmd(int cmd, BillCounterTransferBase bcTransBase)
        {
            lock (this.wrDicLock)
            {
                if (!this.transferDic.Keys.Contains<int>(cmd))
                {
                    this.transferDic.Add(cmd, bcTransBase);
                }
            }
        }
        /// <summary>
        /// Removes the entry for cmd, whichever transfer registered it.
        /// </summary>
        public void unRegistCmd(int cmd)
        {
            lock (this.wrDicLock)
            {
                if (this.transferDic.Keys.Contains<int>(cmd))
                {
                    this.transferDic.Remove(cmd);
                }
            }
        }
        public void registCmd(List<int> cmdList, BillCounterTransferBase bcTransBase)
        {
            lock (this.wrDicLock)
            {
                foreach (int i in cmdList)
                {
                    if (!this.transferDic.Keys.Contains<int>(i))
                    {
                        this.transferDic.Add(i, bcTransBase);
                    }
                }
            }
        }
        public void unRegistCmd(List<int> cmdList)
        {
            lock (this.wrDicLock)
            {
                foreach (int i in cmdList)
                {
                    if (this.transferDic.Keys.Contains<int>(i))
                    {
                        this.transferDic.Remove(i);
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a frame built elsewhere through the same command lookup the USB parser uses.
        /// </summary>
        public void frameEnqueue(DataBeans.Frame f)
        {
            lock (this.wrDicLock)
            {
                if (this.transferDic.Keys.Contains<int>(f.cmd))
                {
                    this.transferDic[f.cmd].setResult(f);
                }
            }
        }

        public string SymboName
        {
            get
            {
                return this.symboName;
            }
        }

        /// <summary>
        /// Transfers lock this object around their writes and request-reply exchanges; it is null
        /// until open runs.
        /// </summary>
        public object TransferLock
        {
            get
            {
                return this.transferLock;
            }
            set
            {
                this.transferLock = value;
            }
        }
    }
}
