using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using EvroRel;
using EvroRel.Common;
using EvroRel.Common.DataBeans;
using EvroRel.UsbTransfer;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.DeviceNotify.Info;
using LibUsbDotNet.Main;
using LibUsbDotNet.Simulation;
using Xunit;

namespace EvroRel.Tests
{
    /// <summary>
    /// One test per job of the library, called through UsbServer and USBInterface as the client
    /// calls them.
    /// </summary>
    [Collection("counter")]
    public class JobTests : IDisposable
    {
        private readonly CounterFixture f;
        private readonly string dir;

        public JobTests(CounterFixture fixture)
        {
            f = fixture;
            // xUnit builds a fresh instance for each test, so each test gets its own folder, which
            // Dispose deletes.
            dir = Path.Combine(Path.GetTempPath(), "evrorel-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ConnectDetectAndDisconnect()
        {
            // This relies on the fixture having connected the simulated A-type counter.
            Assert.Equal("A", GlobalStatus.CounterType);
            Assert.True(GlobalStatus.Devicestatus);
            // With an A-type counter found, no serial port is probed for a ZRB one.
            Assert.Null(GlobalStatus.ZRBtypeHeartBeat);
            wrBillCounter bc = UsbServer.getBillCounter();
            Assert.Equal(SimulatedCounter.Serial, bc.machineNo);
            Assert.Equal(SimulatedCounter.DspVersion, bc.dispVersion);
            Assert.True(bc.currencyType[6] && !bc.currencyType[7]);

            // A counter that stops answering the heartbeat is dropped.
            f.Device.Mute((int)Commands.CMD_HEART_BEAT, true);
            Assert.True(f.Disconnected.WaitOne(10000));
            // The heartbeat is unmuted before plugging back in, or the new connection would be
            // dropped the same way.
            f.Device.Mute((int)Commands.CMD_HEART_BEAT, false);
            Assert.False(GlobalStatus.Devicestatus);
            Assert.Null(UsbServer.getBillCounter());
            f.Device.Plug();
            Assert.True(f.Connected.WaitOne(10000));

            // Unplugging closes it at once.
            f.Device.Unplug();
            Assert.True(f.Disconnected.WaitOne(2000));
            // A disconnect clears CounterType to the empty string.
            Assert.Equal("", GlobalStatus.CounterType);
            Assert.Null(UsbServer.getBillCounter());

            // A ZRB counter, found on its serial port, stays connected when another USB device
            // arrives.
            GlobalStatus.CounterType = "ZRB";
            GlobalStatus.Devicestatus = true;
            DeviceNotifier.Raise(EventType.DeviceArrival, new OtherDevice());
            // WaitOne(0) checks, without waiting, that no disconnect was signalled.
            Assert.False(f.Disconnected.WaitOne(0));
            Assert.True(GlobalStatus.Devicestatus);
            // The A-type connection is restored because the tests share the counter and run in no
            // fixed order.
            GlobalStatus.CounterType = "";
            GlobalStatus.Devicestatus = false;
            f.Device.Plug();
            Assert.True(f.Connected.WaitOne(10000));
            Assert.Equal("A", GlobalStatus.CounterType);
        }

        [Fact]
        public void VersionAndSerials()
        {
            Assert.True(USBInterface.GetDeviceSion());
            Assert.Equal(SimulatedCounter.ImgVersion, MACHINEVersion.IMG_ver);
            // DSerial is cleared so the next assert proves that GetVersion sets it.
            DeviceMess.DSerial = null;
            Assert.True(USBInterface.GetVersion());
            Assert.Equal(SimulatedCounter.Serial, DeviceMess.DSerial);
            USBInterface.getOEMcontact();
            // The field is fixed-length and padded with NUL characters.
            Assert.Equal("4008001234", GlobalStatus.OEMphoneNum1.TrimEnd('\0'));
        }

        [Fact]
        public void SetTime()
        {
            Assert.True(USBInterface.timeAsyn(2030, 1, 2, 3, 4, 5));
            // The 5 s tolerance allows for the device clock running on after it is set.
            Assert.True(Math.Abs((f.Device.Clock - new DateTime(2030, 1, 2, 3, 4, 5)).TotalSeconds) < 5);
        }

        [Fact]
        public void CurrencyTypesAndSwitches()
        {
            byte[] types = USBInterface.getCurrencyType();
            // Only the first eight entries are checked; the array may be longer.
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 0 }, types.Take(8).ToArray());
            Assert.Equal(1, USBInterface.getCurrencyTypeSwitch()[3]);
            Assert.True(USBInterface.turnSwitch(false, 3));
            Assert.Equal(0, f.Device.CurrencySwitch[3]);
            Assert.Equal(0, USBInterface.getCurrencyTypeSwitch()[3]);
            // Switch 3 is turned back on, leaving the device as the other tests expect.
            Assert.True(USBInterface.turnSwitch(true, 3));
            // 256 does not fit in a byte, so it is refused.
            Assert.False(USBInterface.turnSwitch(true, 256));
            Assert.Equal(1, GlobalStatus.getCurrencyType);
        }

        [Fact]
        public void LanguageAndBusinessMode()
        {
            List<int> changes = new List<int>();
            GlobalStatus.deleType seen = t => changes.Add(t);
            GlobalStatus.languageChanged += seen;
            try
            {
                Assert.True(USBInterface.changeLanguage(1));
                Assert.Equal(1, USBInterface.queryUsingLanguage());
                Assert.True(USBInterface.changeLanguage(0));
                Assert.Equal(new List<int> { 1, 0 }, changes);
            }
            finally
            {
                // Removed in finally, so a failed assert does not leave a handler on the static
                // event.
                GlobalStatus.languageChanged -= seen;
            }

            Assert.Equal(0, USBInterface.queryUsingBusynessType());
            Assert.True(USBInterface.changeBusynessType());
            Assert.Equal(1, USBInterface.queryUsingBusynessType());
            // syncInfo is what copies the device's business mode into GlobalStatus.
            USBInterface.syncInfo();
            Assert.Equal(1, GlobalStatus.getBusynessType);
            // A second toggle returns the mode to 0, its starting value.
            Assert.True(USBInterface.changeBusynessType());
            USBInterface.syncInfo();
            Assert.Equal(0, GlobalStatus.getBusynessType);
        }

        [Fact]
        public void PanelKeysAndVirtualBoard()
        {
            List<string> screens = new List<string>();
            // Disposing the board stops it from raising msgHandle after the test.
            using (N21virtualBoardTransfer board = new N21virtualBoardTransfer(UsbServer.getBillCounter()))
            {
                board.msgHandle += (cmd, data) =>
                {
                    // msgHandle may be raised on another thread.
                    lock (screens)
                    {
                        // Each entry is the command in two hex digits plus the first data byte,
                        // e.g. "30:5".
                        screens.Add(cmd.ToString("X2") + ":" + data[0]);
                    }
                };
                USBInterface.SimulateKeys(myEnums.KeyType.MD);
                USBInterface.SimulateKeys(myEnums.KeyType.OK);
                DateTime end = DateTime.Now.AddSeconds(3);
                while (screens.Count < 2 && DateTime.Now < end)
                {
                    Thread.Sleep(20);
                }
            }
            Assert.Equal(new List<string> { "30:5", "08:7" }, screens);
            Assert.Equal((int)myEnums.KeyType.OK, f.Device.LastKey);
        }

        [Fact]
        public void TellerCheckSyncAndLogin()
        {
            List<tellerInfo> tellers = new List<tellerInfo>
            {
                new tellerInfo { name = "alice", password = "123456" },
                new tellerInfo { name = "bob", password = "654321" },
            };
            // The timestamp is in yyyyMMddHHmmss form; checkTeller succeeds only for the stamp
            // last synced.
            Assert.True(USBInterface.syncTeller(tellers, "20240101120000"));
            Assert.Equal(new[] { "alice:123456", "bob:654321" }, f.Device.Tellers.Select(t => t.Key + ":" + t.Value).ToArray());
            Assert.True(USBInterface.checkTeller("20240101120000"));
            Assert.False(USBInterface.checkTeller("20230101120000"));

            USBInterface.tellerLogin("alice");
            Assert.Equal("alice", f.Device.CurrentTeller);

            string logged = null;
            ManualResetEvent seen = new ManualResetEvent(false);
            GlobalStatus.deleOperator handler = id => { logged = id; seen.Set(); };
            GlobalStatus.operatorChange += handler;
            f.Device.LoginOnPanel("bob");
            Assert.True(seen.WaitOne(2000));
            // The handler is removed so a later login on the panel does not reach this test's
            // event.
            GlobalStatus.operatorChange -= handler;
            Assert.Equal("bob", logged);
        }

        [Fact]
        public void TextAndPictureAdvertising()
        {
            Assert.True(USBInterface.Issueadvertising("Welcome"));
            Assert.Equal("Welcome", f.Device.AdvertText);

            List<string> files = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                string file = Path.Combine(dir, "adv" + i + ".bmp");
                using (Bitmap bmp = new Bitmap(480, 320))
                {
                    // Pure red in pixel (0,0) gives known first bytes: 0xF800 in RGB565 (five 1
                    // bits of red, no green or blue).
                    bmp.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
                    bmp.Save(file);
                }
                files.Add(file);
            }
            // Two pictures are refused; the full set of three is accepted.
            Assert.False(USBInterface.issuePicAdver(files.Take(2).ToList()));
            Assert.True(USBInterface.issuePicAdver(files));
            Assert.Equal(3, f.Device.AdvertImages.Count);
            // Red in RGB565, low byte first.
            Assert.Equal(new byte[] { 0x00, 0xF8 }, f.Device.AdvertImages[2].Take(2).ToArray());
            USBInterface.ShowPicAdver();
            Assert.True(f.Device.ShowingAdvertImages);
        }

        [Fact]
        public void DeviceBlacklist()
        {
            int err;
            int num;
            string no;
            // The list is cleared first so the count does not depend on earlier runs.
            Assert.True(USBInterface.TDeleteblacklist());
            Assert.True(USBInterface.AddBlackList("AB12345678", out err));
            // Malformed or over-long numbers are refused without a device error, so err stays 0.
            Assert.False(USBInterface.AddBlackList("ab-1", out err));
            Assert.Equal(0, err);
            Assert.False(USBInterface.AddBlackList("AB123456789012", out err));
            Assert.Equal(0, err);
            Assert.True(USBInterface.GetTltalBlackCount(out num));
            Assert.Equal(1, num);
            Assert.True(USBInterface.Getblacklist(1, out no));
            // The device pads a number to 15 characters: 10 characters plus 5 spaces.
            Assert.Equal("AB12345678     ", no);
            // Indexes start at 1; an index past the count fails.
            Assert.False(USBInterface.Getblacklist(2, out no));
            Assert.True(USBInterface.DeleteAppointBlack("AB12345678"));
            // A second delete fails because the number is already gone.
            Assert.False(USBInterface.DeleteAppointBlack("AB12345678"));
            Assert.True(USBInterface.GetTltalBlackCount(out num));
            Assert.Equal(0, num);

            Assert.True(USBInterface.trendsTDeleteblacklist());
            Assert.True(USBInterface.trendsAddBlackList("CD12345678", out err));
            Assert.True(USBInterface.trendsGetTltalBlackCount(out num));
            Assert.Equal(1, num);
            Assert.True(USBInterface.trendsGetblacklist(1, out no));
            // The trends list returns the number without padding.
            Assert.Equal("CD12345678", no);
        }

        [Fact]
        public void HostBlackListCheck()
        {
            BlackListCheck.InitBlackListCheck();
            // alarmDic supplies the name reported for each alarm id.
            BlackListCheck.alarmDic = new Dictionary<int, string> { { 5, "stolen" }, { 6, "fake" } };
            // Each * matches any one character, so "AB99345678" matches "AB**345678" under both
            // ids 5 and 6.
            BlackListCheck.AddBlackList(new List<MyAlarm>
            {
                new MyAlarm { alarmId = 5, alarmName = "AB**345678" },
                new MyAlarm { alarmId = 6, alarmName = "AB**345678" },
                new MyAlarm { alarmId = 6, alarmName = "ZZ00000000" },
            });
            // Removing the ZZ entry leaves the second note unmatched.
            BlackListCheck.DelBlackList(new List<MyAlarm> { new MyAlarm { alarmId = 6, alarmName = "ZZ00000000" } });
            List<Dmoney> money = f.Count(
                new SimulatedNote { Value = 100, CurrencyType = 1, Number = "AB99345678" },
                new SimulatedNote { Value = 100, CurrencyType = 1, Number = "ZZ00000000" },
                new SimulatedNote { Value = 100, CurrencyType = 2, Number = "AB99345678" });
            // The list is cleared before the asserts, so a failure does not leave entries for
            // other tests.
            BlackListCheck.ClrBlackList();

            Assert.Equal(new[] { "5:stolen", "6:fake" }, money[0].listBlackInfo.Select(b => b.BlackId + ":" + b.BlackName).ToArray());
            Assert.Equal("AB**345678", money[0].selfBlackList);
            Assert.Null(money[1].listBlackInfo);
            // Only currency type 1 is checked.
            Assert.Null(money[2].listBlackInfo);
        }

        [Fact]
        public void FakeNoteImageUpload()
        {
            string file = Path.Combine(dir, "fake.bmp");
            List<int> progress = USBInterface.PUpload(file, 264).ToList();
            Assert.Equal(100, progress.Last());
            using (Bitmap bmp = new Bitmap(file))
            {
                Assert.Equal(SimulatedCounter.FakeNoteWidth, bmp.Width);
                Assert.Equal(SimulatedCounter.FakeNoteRows, bmp.Height);
                Assert.Equal(SimulatedCounter.FakeNoteGrey(7, 11), bmp.GetPixel(7, 11).R);
            }
        }

        [Fact]
        public void RgbImageUpload()
        {
            Assert.True(USBInterface.inRGBmode(true));
            Assert.True(f.Device.RgbMode);
            // Only the last image the upload yields is checked.
            Bitmap image = USBInterface.rgbImgUpload(1).Last();
            Assert.True(USBInterface.GetLastResult);
            // RGB mode is turned off before the pixel asserts, so a failure does not leave the
            // counter in it.
            Assert.True(USBInterface.inRGBmode(false));
            Assert.False(f.Device.RgbMode);

            Assert.Equal(SimulatedCounter.RgbPixels, image.Width);
            // The mirrored (H) passes put pixel 0 of each line at x = 0.
            foreach (int x in new[] { 0, 31 })
            {
                Color c = image.GetPixel(x, 5);
                // Samples are scaled by 2.5, with channels 9, 10 and 11 giving R, G and B; e.g. a
                // sample of 102 gives 255, and blue is clamped at 255.
                Assert.Equal((int)(SimulatedCounter.RgbSample(9, 5, x) * 2.5), c.R);
                Assert.Equal((int)(SimulatedCounter.RgbSample(10, 5, x) * 2.5), c.G);
                Assert.Equal(Math.Min(255, (int)(SimulatedCounter.RgbSample(11, 5, x) * 2.5)), c.B);
            }
        }

        [Fact]
        public void SensorAndControlParameters()
        {
            List<GetContralParamValue> parms = USBInterface.getContralParam().ToList();
            Assert.True(USBInterface.GetLastResult);
            Assert.Equal(36, parms.Count);
            Assert.Equal(4, parms.Single(p => p.Currentcount == 0 && p.ParamNum == 11).ParamValue);

            byte[] image = Enumerable.Repeat((byte)7, 12).ToArray();
            // 12 bytes are written to group 2; group 3 is refused below.
            Assert.True(USBInterface.SetControlParm(2, image));
            Assert.Equal(7, USBInterface.getContralParam().Single(p => p.Currentcount == 2 && p.ParamNum == 3).ParamValue);
            Assert.False(USBInterface.SetControlParm(3, image));

            List<GetPicParanValue> sensors = USBInterface.GetPicParam();
            Assert.Equal(2, sensors.Count);
            // The write to group 2 shows up in the second sensor entry.
            Assert.Equal(image, sensors[1].byteChannelData);
            Assert.Equal("7,7,7,7,7,7,7,7,7,7,7,7", sensors[1].ChannelData);
            // Group 2 is overwritten with 5s so that later reads do not see the test's 7s.
            Assert.True(USBInterface.SetControlParm(2, Enumerable.Repeat((byte)5, 12).ToArray()));
        }

        [Fact]
        public void SelfCheckRepairAndReset()
        {
            List<int> errors;
            int score;
            // The duplicate 12 is reported once, and the errors come back sorted; two distinct
            // errors give a score of 90.
            f.Device.SelfCheckErrors.AddRange(new[] { 12, 3, 12 });
            Assert.True(USBInterface.SelfChecking(out errors, out score));
            Assert.Equal(new List<int> { 3, 12 }, errors);
            Assert.Equal(90, score);
            Assert.True(USBInterface.SelfRepair());
            Assert.True(USBInterface.SelfChecking(out errors, out score));
            Assert.Empty(errors);
            Assert.Equal(100, score);

            Assert.True(USBInterface.changeLanguage(2));
            // BackToInit resets the language to 0.
            Assert.True(USBInterface.BackToInit());
            Assert.Equal(0, USBInterface.queryUsingLanguage());
            Assert.True(USBInterface.clearTemp());
        }

        [Fact]
        public void Alarms()
        {
            // The device counters persist across tests, so only the increase is checked.
            int alarms = f.Device.FakeNoteAlarms;
            int beeps = f.Device.Beeps;
            Assert.True(USBInterface.fakeNoteTip());
            USBInterface.beep();
            Assert.Equal(alarms + 1, f.Device.FakeNoteAlarms);
            Assert.Equal(beeps + 1, f.Device.Beeps);
        }

        [Fact]
        public void FirmwareAndVoiceUpdate()
        {
            byte[] firmware = Enumerable.Range(0, 1500).Select(i => (byte)i).ToArray();
            string file = Path.Combine(dir, "firmware.bin");
            File.WriteAllBytes(file, firmware);
            List<int> progress = USBInterface.UpdateClient(file, 1).ToList();
            // The whole progress sequence is pinned, so any change in chunking or stage values
            // fails here.
            Assert.Equal(new List<int> { 30, 60, 100, 100, 134, 200, 201 }, progress);
            Assert.True(USBInterface.GetLastResult);
            Assert.Equal(firmware, f.Device.Firmware);

            // The byte cast wraps the values, e.g. i = 37 gives 259, which becomes 3.
            byte[] voice = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, voice);
            progress = USBInterface.updateVoice(file).ToList();
            Assert.Equal(new List<int> { 0, 33, 66, 99, 100 }, progress);
            Assert.True(USBInterface.GetLastResult);
            Assert.Equal(voice, f.Device.Voice);
        }

        [Fact]
        public void RealTimeCounting()
        {
            // Values alternate 100, 50, 100, 50, 100, 50, totalling 450; only note 4 carries
            // warning code 2.
            SimulatedNote[] notes = Enumerable.Range(0, 6).Select(i => new SimulatedNote
            {
                Value = (ushort)(i % 2 == 0 ? 100 : 50),
                CurrencyType = 1,
                Number = "AA" + i.ToString("00000000"),
                WarningCode = (uint)(i == 4 ? 2 : 0),
            }).ToArray();
            List<Dmoney> money = f.Count(notes);

            // Every note of the batch is taken before the batch's end is seen.
            Assert.Equal(new ushort[] { 1, 2, 3, 4, 5, 6 }, money.Select(m => m.CurrencySerialNumber).ToArray());
            // Numbers are zero-padded to eight digits, so i = 5 gives "AA00000005".
            Assert.Equal(new[] { "AA00000000", "AA00000005" }, new[] { money[0].CurrencyNO, money[5].CurrencyNO });
            Assert.Equal(2u, money[4].CurrencyWaringCode);
            Assert.Equal(450, money[5].CurrencyTotal);
            // The count date holds a date and a time separated by one space.
            Assert.Equal(2, money[0].CurrencyCountDate.Split(' ').Length);
            Assert.Equal("0", DeviceParameter.DIANCHAOGONGNENG_LEVEL);

            // The next batch reports how many the last one held.
            Assert.Equal(6, f.Count(new SimulatedNote { Value = 20, CurrencyType = 1, Number = "BB00000001" })[0].LastTotal);
        }

        /// <summary>
        /// An arrival from some device other than the counter.
        /// </summary>
        private class OtherDevice : IUsbDeviceNotifyInfo
        {
            public int IdProduct { get { return 1; } }

            public int IdVendor { get { return 1; } }

            public UsbSymbolicName SymbolicName { get { return new UsbSymbolicName("other"); } }
        }
    }
}
