using System;
using System.Collections.Generic;
using System.Threading;
using EvroRel;
using EvroRel.Common;
using EvroRel.Common.DataBeans;
using LibUsbDotNet.Simulation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvroRel.Tests
{
    /// <summary>
    /// Starts UsbServer once, as the client does, against the simulated counter.
    /// </summary>
    public class CounterFixture : IDisposable
    {
        public readonly AutoResetEvent Connected = new AutoResetEvent(false);
        public readonly AutoResetEvent Disconnected = new AutoResetEvent(false);

        public CounterFixture()
        {
            BlackListCheck.InitBlackListCheck();
            UsbServer.UsbDeviceChanged += (sender, e) => (e.isConnected ? Connected : Disconnected).Set();
            UsbServer.startUsbServer();
            if (!Connected.WaitOne(30000))
            {
                throw new InvalidOperationException("the simulated counter did not connect");
            }
        }

        public SimulatedCounter Device
        {
            get { return SimulatedCounter.Device; }
        }

        /// <summary>
        /// Puts notes in the hopper and takes them as the client's real-time view does: one note a
        /// pass, then a look at ReadStop. Returns the notes taken before the batch's end was seen.
        /// </summary>
        public List<Dmoney> Count(params SimulatedNote[] notes)
        {
            GlobalStatus.ReadStop = false;
            Device.PutNotes(notes);
            List<Dmoney> money = new List<Dmoney>();
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!GlobalStatus.ReadStop && DateTime.Now < end)
            {
                Thread.Sleep(30);
                Dmoney m = ObjectQuene.OpertQuene();
                if (m != null)
                {
                    money.Add(m);
                }
            }
            Assert.True(GlobalStatus.ReadStop);
            GlobalStatus.ReadStop = false;
            return money;
        }

        public void Dispose()
        {
            UsbServer.stopUsbServer();
        }
    }

    [CollectionDefinition("counter")]
    public class CounterCollection : ICollectionFixture<CounterFixture>
    {
    }
}
