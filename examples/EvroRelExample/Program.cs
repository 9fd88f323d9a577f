/*
 * Runs the EvroRel USB API against a simulated counter. It subscribes to device changes before
 * starting the server, so the connect event cannot come before the handler exists, and waits for a
 * connection. It then reads versions, sets the clock and adds a blacklist entry. Finally it feeds
 * three simulated notes and polls the note queue until the batch ends.
 */
using System;
using System.Threading;
using EvroRel;
using EvroRel.Common;
using EvroRel.Common.DataBeans;
using LibUsbDotNet.Simulation;

namespace EvroRelExample
{
    /// <summary>
    /// Does the host program's part against the simulated counter: connects, runs a few jobs and
    /// reads one counting batch back.
    /// </summary>
    class Program
    {
        static int Main()
        {
            // The handler sets this event, and Main blocks on it until a connect is reported.
            ManualResetEvent connected = new ManualResetEvent(false);
            UsbServer.UsbDeviceChanged += (sender, e) =>
            {
                if (e.isConnected)
                {
                    connected.Set();
                }
            };
            BlackListCheck.InitBlackListCheck();
            UsbServer.startUsbServer();
            // WaitOne returns false after 30000 ms (30 s) with no connect event, and Main then
            // returns exit code 1.
            if (!connected.WaitOne(30000))
            {
                Console.WriteLine("no counter connected");
                return 1;
            }
            Console.WriteLine("connected: type {0}, machine {1}", GlobalStatus.CounterType, DeviceMess.DSerial);

            USBInterface.GetDeviceSion();
            Console.WriteLine("version: DSP {0}, CTRL {1}, IMG {2}", MACHINEVersion.DSP_ver, MACHINEVersion.CTRL_ver, MACHINEVersion.IMG_ver);

            DateTime now = DateTime.Now;
            Console.WriteLine("set time {0:yyyy-MM-dd HH:mm:ss}: {1}", now,
                USBInterface.timeAsyn(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second));

            int err;
            int count;
            Console.WriteLine("blacklist add AB12345678: {0}", USBInterface.AddBlackList("AB12345678", out err));
            USBInterface.GetTltalBlackCount(out count);
            Console.WriteLine("blacklist count: {0}", count);

            // The operator puts three notes in the hopper.
            SimulatedCounter.Device.PutNotes(
                new SimulatedNote { Value = 100, CurrencyType = 1, Number = "AB12345678" },
                new SimulatedNote { Value = 50, CurrencyType = 1, Number = "CD87654321" },
                new SimulatedNote { Value = 100, CurrencyType = 1, Number = "EF11223344" });
            // As the client does: the notes are taken while waiting for the batch's end.
            DateTime end = DateTime.Now.AddSeconds(10);
            // Stops on whichever comes first: the batch-end flag or the 10-second deadline.
            while (!GlobalStatus.ReadStop && DateTime.Now < end)
            {
                Thread.Sleep(30);
                // Each poll takes at most one note, and null means the queue was empty at that
                // moment.
                Dmoney money = ObjectQuene.OpertQuene();
                if (money != null)
                {
                    Console.WriteLine("note {0}: value {1}, number {2}, batch total {3}", money.CurrencySerialNumber, money.CurrencyValue, money.CurrencyNO, money.CurrencyTotal);
                }
            }
            Console.WriteLine("batch end: {0}", GlobalStatus.ReadStop);
            // Clears the flag so that a later wait of this kind does not end at once.
            GlobalStatus.ReadStop = false;

            UsbServer.stopUsbServer();
            return 0;
        }
    }
}
