// Stand-in for the LibUsbDotNet library: what the simulated A-type bill counter answers to each
// request (codes in SimulatedCounterCodes.cs) and the settings, lists and counts it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibUsbDotNet.Simulation
{
    /// <summary>
    /// A note the operator puts in the hopper.
    /// </summary>
    public class SimulatedNote
    {
        public ushort Value;
        public byte CurrencyType;
        public string Number = "";
        public uint WarningCode;
    }

    public partial class SimulatedCounter
    {
        public const string DspVersion = "DSPV010203";
        public const string CtrlVersion = "CTLV010401";
        public const string ImgVersion = "IMGV020001";
        public const string Serial = "SIM-A-000001";
        private const int BlackListMax = 100;
        private const int NotesPerBeat = 4;
        // RGB line: pixels per line, bitmap height, lines per pass. Fake-note image: width, rows.
        public const int RgbPixels = 32;
        public const int RgbLines = 24;
        public const int FakeNoteWidth = 40;
        public const int FakeNoteRows = 30;

        private readonly Queue<SimulatedNote> hopper = new Queue<SimulatedNote>();
        private readonly List<string> blackList = new List<string>();
        private readonly List<string> trendsBlackList = new List<string>();
        private List<KeyValuePair<string, string>> pendingTellers = new List<KeyValuePair<string, string>>();
        private TimeSpan clockOffset;
        private bool virtualBoard;
        private string panelLogin = "";
        private int batchSerial;
        private int batchAmount;
        private int lastBatchCount;
        private List<byte> firmware = new List<byte>();
        private int firmwareLength;
        private List<byte> voice = new List<byte>();
        private List<byte[]> images = new List<byte[]>();
        private readonly Dictionary<int, int> imageOffsets = new Dictionary<int, int>();

        public int Language { get; private set; }
        public int BusynessType { get; private set; }
        public int CurrencyType { get; private set; }
        public byte[] CurrencySwitch { get; private set; }
        /// <summary>
        /// 3 categories of 12 control parameters: main control, switches, image sensitivity.
        /// </summary>
        public byte[][] ControlParms { get; private set; }
        public List<int> SelfCheckErrors { get; private set; }
        public List<KeyValuePair<string, string>> Tellers { get; private set; }
        public string TellerDate { get; private set; }
        public string CurrentTeller { get; private set; }
        public int LastKey { get; private set; }
        public bool RgbMode { get; private set; }
        public string AdvertText { get; private set; }
        public List<byte[]> AdvertImages { get; private set; }
        public bool ShowingAdvertImages { get; private set; }
        public int Beeps { get; private set; }
        public int FakeNoteAlarms { get; private set; }
        public byte[] Firmware { get; private set; }
        public byte[] Voice { get; private set; }

        /// <summary>
        /// The counter's clock, as last set by the host.
        /// </summary>
        public DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
        }

        /// <summary>
        /// The operator puts notes in the hopper; the counter counts them over the next heartbeats.
        /// </summary>
        public void PutNotes(params SimulatedNote[] notes)
        {
            lock (stateLock)
            {
                foreach (SimulatedNote n in notes)
                {
                    hopper.Enqueue(n);
                }
            }
        }

        /// <summary>
        /// A teller logs in on the counter's own panel; the next heartbeat reports it.
        /// </summary>
        public void LoginOnPanel(string name)
        {
            lock (stateLock)
            {
                panelLogin = name;
                CurrentTeller = name;
            }
        }

        /// <summary>
        /// Factory settings, as after 复位.
        /// </summary>
        private void resetSettings()
        {
            Language = 0;
            BusynessType = 0;
            CurrencyType = 1;
            CurrencySwitch = new byte[256];
            for (int i = 1; i <= 6; i++)
            {
                CurrencySwitch[i] = 1;
            }
            ControlParms = new byte[][] { Enumerable.Repeat((byte)4, 12).ToArray(), new byte[12], Enumerable.Repeat((byte)5, 12).ToArray() };
            if (SelfCheckErrors == null)
            {
                SelfCheckErrors = new List<int>();
                Tellers = new List<KeyValuePair<string, string>>();
                AdvertImages = new List<byte[]>();
            }
        }

        private void handle(int cmd, byte[] p)
        {
            switch (cmd)
            {
                case Codes.HEART_BEAT:
                    heartBeat();
                    break;
                case Codes.SLEEP_ABANDON:
                case Codes.CLEAR_TEMP:
                    if (cmd == Codes.CLEAR_TEMP)
                    {
                        lastBatchCount = 0;
                    }
                    status(cmd, 0);
                    break;
                case Codes.GET_DEVICE_VERSION:
                    {
                        byte[] r = new byte[48];
                        ascii(DspVersion, r, 0, 10);
                        ascii(CtrlVersion, r, 16, 10);
                        ascii(ImgVersion, r, 32, 10);
                        reply(cmd, r);
                        break;
                    }
                case Codes.GET_SERIALS:
                    {
                        byte[] r = new byte[20];
                        ascii(Serial, r, 0, 20);
                        reply(cmd, r);
                        break;
                    }
                case Codes.OEM_CONTACT:
                    {
                        byte[] r = new byte[200];
                        ascii("4008001234", r, 0, 50);
                        ascii("4008005678", r, 50, 50);
                        ascii("www.example.com", r, 100, 50);
                        ascii("counter-service", r, 150, 50);
                        reply(cmd, r);
                        break;
                    }
                case Codes.SYNC_INFO:
                    {
                        byte[] r = new byte[10];
                        r[7] = (byte)CurrencyType;
                        r[8] = (byte)Language;
                        r[9] = (byte)BusynessType;
                        reply(cmd, r);
                        break;
                    }
                case Codes.SET_TIME:
                    {
                        DateTime t = new DateTime(BitConverter.ToUInt16(p, 0), p[2], p[3], p[4], p[5], p[6]);
                        clockOffset = t - DateTime.Now;
                        break;
                    }
                case Codes.CURRENCY_TYPE:
                    {
                        int index = BitConverter.ToUInt16(p, 0);
                        byte[] r = new byte[4];
                        Array.Copy(p, 0, r, 0, 2);
                        r[2] = (byte)(index >= 1 && index <= 6 ? index : 0);
                        reply(cmd, r);
                        break;
                    }
                case Codes.CURRENCY_SWITCH:
                    reply(cmd, (byte[])CurrencySwitch.Clone());
                    break;
                case Codes.CURRENCY_SWITCH_SET:
                    CurrencySwitch = (byte[])p.Clone();
                    break;
                case Codes.QUERY_LANGUAGE:
                    reply(cmd, BitConverter.GetBytes((ushort)Language));
                    break;
                case Codes.CHANGE_LANGUAGE:
                    Language = BitConverter.ToUInt16(p, 0);
                    status(cmd, 0);
                    break;
                case Codes.QUERY_BUSYNESSTYPE:
                    reply(cmd, BitConverter.GetBytes((ushort)BusynessType));
                    break;
                case Codes.SIMULATE_KEY:
                    key(BitConverter.ToUInt16(p, 0));
                    status(cmd, 0);
                    break;
                case Codes.VIRTUAL_KEYBOARD:
                    virtualBoard = p[0] == 1;
                    break;
                case Codes.BEEP:
                    Beeps++;
                    break;
                case Codes.FAKENOTE_TIP:
                    FakeNoteAlarms++;
                    status(cmd, 0);
                    break;
                case Codes.SELF_CHECKING:
                    {
                        byte[] r = new byte[18];
                        for (int i = 0; i < SelfCheckErrors.Count && i < 15; i++)
                        {
                            r[i] = (byte)SelfCheckErrors[i];
                        }
                        Array.Copy(BitConverter.GetBytes((ushort)(100 - 5 * SelfCheckErrors.Distinct().Count())), 0, r, 16, 2);
                        reply(cmd, r);
                        break;
                    }
                case Codes.SUPER_INIT:
                    SelfCheckErrors.Clear();
                    status(cmd, 0);
                    break;
                case Codes.BACK_TO_INIT:
                    resetSettings();
                    status(cmd, 0);
                    break;
                case Codes.SET_CONTROLPARM:
                    {
                        int category = BitConverter.ToUInt16(p, 0);
                        if (category > 2)
                        {
                            status(cmd, 1);
                            break;
                        }
                        Array.Copy(p, 2, ControlParms[category], 0, 12);
                        status(cmd, 0);
                        break;
                    }
                case Codes.GET_CONTROLPARM:
                    {
                        int category = BitConverter.ToUInt16(p, 0);
                        byte[] r = new byte[14];
                        Array.Copy(p, 0, r, 0, 2);
                        if (category <= 2)
                        {
                            Array.Copy(ControlParms[category], 0, r, 2, 12);
                        }
                        reply(cmd, r);
                        break;
                    }
                case Codes.READ_SENSORPARM:
                    sensorParms(cmd);
                    break;
                case Codes.ADD_BLACKNO:
                case Codes.TRENDS_ADD_BLACKNO:
                    addBlack(cmd, cmd == Codes.ADD_BLACKNO ? blackList : trendsBlackList, p);
                    break;
                case Codes.DEL_BLACKNO:
                    status(cmd, blackList.Remove(blackNo(p)) ? 0 : 1);
                    break;
                case Codes.BLANK_BLACKLIST:
                    blackList.Clear();
                    status(cmd, 0);
                    break;
                case Codes.TRENDS_BLANK_BLACKLIST:
                    trendsBlackList.Clear();
                    status(cmd, 0);
                    break;
                case Codes.GET_BLACKLIST_NUM:
                    reply(cmd, BitConverter.GetBytes((ushort)blackList.Count));
                    break;
                case Codes.TRENDS_GET_BLACKLIST_NUM:
                    reply(cmd, BitConverter.GetBytes((ushort)trendsBlackList.Count));
                    break;
                case Codes.GET_BLACKNO:
                    {
                        int index = BitConverter.ToUInt16(p, 0);
                        byte[] r = new byte[17];
                        if (index < 1 || index > blackList.Count)
                        {
                            r[0] = 1;
                        }
                        else
                        {
                            ascii(blackList[index - 1].PadRight(15), r, 2, 15);
                        }
                        reply(cmd, r);
                        break;
                    }
                case Codes.TRENDS_GET_BLACKNO:
                    {
                        int index = BitConverter.ToUInt16(p, 0);
                        byte[] r = new byte[10];
                        if (index >= 1 && index <= trendsBlackList.Count)
                        {
                            ascii(trendsBlackList[index - 1], r, 0, 10);
                        }
                        reply(cmd, r);
                        break;
                    }
                case Codes.TELLER_CLEAR:
                    pendingTellers = new List<KeyValuePair<string, string>>();
                    break;
                case Codes.TELLER_DATA:
                    for (int i = 0; i < 16; i++)
                    {
                        string name = text(p, i * 30, 20);
                        if (name.Length > 0)
                        {
                            pendingTellers.Add(new KeyValuePair<string, string>(name, text(p, i * 30 + 21, 9)));
                        }
                    }
                    break;
                case Codes.TELLER_DATE:
                    TellerDate = text(p, 0, p.Length);
                    break;
                case Codes.TELLER_END:
                    Tellers = pendingTellers;
                    break;
                case Codes.READ_TELLERNAME:
                    {
                        byte[] r = new byte[20];
                        ascii(TellerDate ?? "", r, 0, 20);
                        reply(Codes.READ_TELLERNAME_RESP, r);
                        break;
                    }
                case Codes.TELLER_LOGIN:
                    CurrentTeller = text(p, 0, 21);
                    break;
                case Codes.TXT_ADVERTISING:
                    {
                        int len = BitConverter.ToUInt16(p, 2);
                        AdvertText = Encoding.UTF8.GetString(p, 4, Math.Min(len, 1000));
                        status(cmd, 0);
                        break;
                    }
                case Codes.IMG_ADV:
                    images = new List<byte[]>();
                    for (int i = 0; i < BitConverter.ToUInt16(p, 0); i++)
                    {
                        images.Add(new byte[BitConverter.ToUInt32(p, 2)]);
                    }
                    status(cmd, 0);
                    break;
                case Codes.IMG_ADV_TRANS:
                    {
                        int index = BitConverter.ToUInt16(p, 0);
                        int size = BitConverter.ToUInt16(p, 2);
                        imageOffsets.TryGetValue(index, out int offset);
                        if (index < images.Count && offset + size <= images[index].Length)
                        {
                            Array.Copy(p, 4, images[index], offset, size);
                            imageOffsets[index] = offset + size;
                        }
                        break;
                    }
                case Codes.IMG_ADV_OVER:
                    AdvertImages = images;
                    imageOffsets.Clear();
                    break;
                case Codes.SHOW_IMG_ADVERTISING:
                    ShowingAdvertImages = true;
                    break;
                case Codes.RGB_MODE:
                    RgbMode = p[0] == 0x05 && p[1] == 0x03;
                    break;
                case Codes.RGB_IMG_UPLOAD:
                    rgbLine(cmd, BitConverter.ToUInt16(p, 0), BitConverter.ToUInt16(p, 2));
                    break;
                case Codes.FAKENOTE_BMP_PACKAGE:
                    {
                        int index = BitConverter.ToUInt16(p, 2);
                        byte[] r = new byte[10 + FakeNoteWidth];
                        Array.Copy(p, 2, r, 2, 2);
                        Array.Copy(BitConverter.GetBytes((ushort)FakeNoteWidth), 0, r, 4, 2);
                        Array.Copy(BitConverter.GetBytes((ushort)FakeNoteRows), 0, r, 6, 2);
                        Array.Copy(BitConverter.GetBytes((ushort)FakeNoteRows), 0, r, 8, 2);
                        for (int x = 0; x < FakeNoteWidth; x++)
                        {
                            r[10 + x] = FakeNoteGrey(x, index);
                        }
                        reply(cmd, r);
                        break;
                    }
                case Codes.UPDATA_CLIENT_NORFLASH:
                    firmware = new List<byte>();
                    firmwareLength = BitConverter.ToInt32(p, 2);
                    reply(Codes.UPDATA_CLIENT_NORFLASH_CONTINUE, BitConverter.GetBytes((ushort)30));
                    reply(Codes.UPDATA_CLIENT_NORFLASH_CONTINUE, BitConverter.GetBytes((ushort)60));
                    status(cmd, 0);
                    break;
                case Codes.UPDATA_CLIENT_PACKET:
                    firmware.AddRange(p.Skip(2).Take(BitConverter.ToUInt16(p, 0)));
                    break;
                case Codes.UPDATA_CLIENT_EXECUTE:
                    {
                        bool whole = firmware.Count == firmwareLength && BitConverter.ToInt32(p, 2) == firmwareLength;
                        if (whole)
                        {
                            Firmware = firmware.ToArray();
                        }
                        if (BitConverter.ToUInt16(p, 0) != 3)
                        {
                            status(Codes.UPDATA_CLIENT_EXECUTE_RESP, whole ? 1 : 0);
                        }
                        break;
                    }
                case Codes.UPDATA_VOICE:
                    voice = new List<byte>();
                    status(Codes.UPDATA_VOICE_RESP, 0);
                    break;
                case Codes.UPDATA_VOICE_PACKET:
                    {
                        int size = BitConverter.ToUInt16(p, 2);
                        bool inOrder = BitConverter.ToUInt16(p, 0) * 1024 == voice.Count;
                        if (inOrder)
                        {
                            voice.AddRange(p.Skip(4).Take(size));
                        }
                        status(Codes.UPDATA_VOICE_RESP, inOrder ? 0 : 1);
                        break;
                    }
                case Codes.UPDATA_VOICE_END:
                    {
                        uint sum = 0;
                        foreach (byte b in voice)
                        {
                            sum += b;
                        }
                        bool whole = BitConverter.ToInt32(p, 0) == voice.Count && BitConverter.ToUInt32(p, 4) == sum;
                        if (whole)
                        {
                            Voice = voice.ToArray();
                        }
                        status(Codes.UPDATA_VOICE_END_RESP, whole ? 0 : 1);
                        break;
                    }
            }
        }

        /// <summary>
        /// Counts up to NotesPerBeat notes from the hopper and reports them; see heartBeatTransfer
        /// for the layout.
        /// </summary>
        private void heartBeat()
        {
            int num = Math.Min(NotesPerBeat, hopper.Count);
            byte[] r = new byte[36 + num * 28];
            for (int i = 0; i < num; i++)
            {
                SimulatedNote n = hopper.Dequeue();
                batchSerial++;
                batchAmount += n.Value;
                int o = 36 + i * 28;
                Array.Copy(BitConverter.GetBytes((ushort)batchSerial), 0, r, o, 2);
                Array.Copy(BitConverter.GetBytes(n.Value), 0, r, o + 2, 2);
                Array.Copy(BitConverter.GetBytes(n.WarningCode), 0, r, o + 4, 4);
                Array.Copy(BitConverter.GetBytes((ushort)lastBatchCount), 0, r, o + 8, 2);
                Array.Copy(BitConverter.GetBytes(batchAmount), 0, r, o + 11, 4);
                ascii(n.Number, r, o + 15, 12);
                r[o + 27] = n.CurrencyType;
            }
            r[0] = (byte)(hopper.Count > 0 ? 1 : 0);
            if (num > 0 && hopper.Count == 0)
            {
                r[1] = 1;
                lastBatchCount = batchSerial;
                batchSerial = 0;
                batchAmount = 0;
            }
            r[2] = (byte)num;
            Array.Copy(ControlParms[0], 0, r, 3, 12);
            r[15] = ControlParms[1][0];
            ascii(panelLogin, r, 16, 20);
            panelLogin = "";
            reply(Codes.HEART_BEAT, r);
        }

        /// <summary>
        /// BIS toggles the business mode; with the virtual board on, the panel's new screen is
        /// sent: MD opens the menu (0x30), any other key shows the counting view (0x08).
        /// </summary>
        private void key(int code)
        {
            LastKey = code;
            if (code == Codes.KEY_BIS)
            {
                BusynessType = BusynessType == 0 ? 1 : 0;
            }
            if (virtualBoard)
            {
                // Screen code at frame offset 11, then a 14-byte package.
                byte[] r = new byte[20];
                r[5] = (byte)(code == Codes.KEY_MD ? 0x30 : 0x08);
                r[6] = (byte)code;
                r[7] = (byte)Language;
                r[8] = (byte)BusynessType;
                reply(Codes.VIRTUAL_BOARD_FRAME, r);
            }
        }

        /// <summary>
        /// Two records, type u16, index u16, length u16, 2 reserved bytes, values: the main control
        /// and the image sensitivity parameters as the sensors run with them.
        /// </summary>
        private void sensorParms(int cmd)
        {
            List<byte> records = new List<byte>();
            for (int t = 0; t < 2; t++)
            {
                byte[] values = ControlParms[t * 2];
                records.AddRange(BitConverter.GetBytes((ushort)(t * 2)));
                records.AddRange(BitConverter.GetBytes((ushort)t));
                records.AddRange(BitConverter.GetBytes((ushort)values.Length));
                records.AddRange(new byte[2]);
                records.AddRange(values);
            }
            List<byte> r = new List<byte>();
            r.AddRange(BitConverter.GetBytes((ushort)records.Count));
            r.AddRange(BitConverter.GetBytes((ushort)2));
            r.AddRange(records);
            reply(cmd, r.ToArray());
        }

        /// <summary>
        /// The number must be 1 to 13 of 0-9, A-Z or '*', padded with spaces.
        /// </summary>
        private void addBlack(int cmd, List<string> list, byte[] p)
        {
            string no = blackNo(p);
            byte[] r = new byte[4];
            if (no.Length == 0 || !no.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c == '*'))
            {
                r[0] = 1;
            }
            else if (!list.Contains(no))
            {
                if (list.Count >= BlackListMax)
                {
                    r[0] = 1;
                    r[2] = 1;
                }
                else
                {
                    list.Add(no);
                }
            }
            reply(cmd, r);
        }

        private static string blackNo(byte[] p)
        {
            return Encoding.ASCII.GetString(p, 0, Math.Min(13, p.Length)).TrimEnd(' ', '\0');
        }

        /// <summary>
        /// One line of a colour pass. The sensor scans H passes (0x1xx) from the far edge, so
        /// their samples come in reverse pixel order.
        /// </summary>
        private void rgbLine(int cmd, int type, int line)
        {
            byte[] r = new byte[10 + RgbPixels];
            Array.Copy(BitConverter.GetBytes((ushort)line), 0, r, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)RgbPixels), 0, r, 4, 2);
            Array.Copy(BitConverter.GetBytes((ushort)RgbLines), 0, r, 6, 2);
            Array.Copy(BitConverter.GetBytes((ushort)RgbLines), 0, r, 8, 2);
            bool reverse = (type >> 8) == 1;
            for (int x = 0; x < RgbPixels; x++)
            {
                r[10 + (reverse ? RgbPixels - 1 - x : x)] = RgbSample(type & 0xFF, line, x);
            }
            reply(cmd, r);
        }

        /// <summary>
        /// Sample of pixel x on a line; channel is 9 (red), 10 (green) or 11 (blue).
        /// </summary>
        public static byte RgbSample(int channel, int line, int x)
        {
            return (byte)((x * 3 + line + channel * 10) % 100);
        }

        public static byte FakeNoteGrey(int x, int row)
        {
            return (byte)((x * 5 + row * 3) % 256);
        }

        private void status(int cmd, int value)
        {
            reply(cmd, BitConverter.GetBytes((ushort)value));
        }

        private static void ascii(string s, byte[] r, int offset, int max)
        {
            byte[] b = Encoding.ASCII.GetBytes(s);
            Array.Copy(b, 0, r, offset, Math.Min(b.Length, max));
        }

        private static string text(byte[] p, int offset, int max)
        {
            return Encoding.ASCII.GetString(p, offset, Math.Min(max, p.Length - offset)).Split('\0')[0];
        }
    }
}
