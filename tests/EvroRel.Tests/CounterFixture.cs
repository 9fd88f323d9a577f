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
        /// Puts notes in the hopper and returns what the heartbeat queued for them, once the batch
        /// ended.
        /// </summary>
        public List<Dmoney> Count(params SimulatedNote[] notes)
        {
            GlobalStatus.ReadStop = false;
            Device.PutNotes(notes);
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!GlobalStatus.ReadStop && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            Assert.True(GlobalStatus.ReadStop);
            GlobalStatus.ReadStop = false;
            List<Dmoney> money = new List<Dmoney>();
            Dmoney m;
            while ((m = ObjectQuene.OpertQuene()) != null)
            {
                money.Add(m);
            }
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
