/*
 * Opens and closes a connection to an MA101 bridge and wraps it in a BtypeCounter. open and close
 * share the static openLock but take it with Monitor.TryEnter, so a call that finds the lock held
 * by another thread returns at once with null or false instead of waiting. Each instance carries
 * its own transferLock for callers that use the bridge.
 */
using System;
using System.Threading;

namespace EvroRel.BtypeCounter
{
    public class BtypeCounter
    {
        private const int readTimeOut = 0x300;
        private const int writeTimeOut = 0x300;

        public static object openLock = new object();
        /// <summary>
        /// Returns a connected BtypeCounter, or null when openLock is busy or MA101_ConnectBridge
        /// returns anything other than retCode.OK; in that case the text from ResultHelper.helper
        /// is written to the console.
        /// </summary>
        public static BtypeCounter open()
        {
            if (Monitor.TryEnter(openLock))
            {
                try
                {
                    MA101.MwBridge bridge = new MA101.MwBridge();
                    bridge.VID = 0xE6A;
                    bridge.PID = 0x103;
                    bridge.ReadTimeOut = readTimeOut;
                    bridge.WriteTimeOut = writeTimeOut;

                    uint t = MA101.MA101_ConnectBridge(bridge, 1);
                    if ((t == (uint)retCode.OK))
                    {
                        BtypeCounter BC = new BtypeCounter(bridge);
                        return BC;
                    }
                    else
                    {
                        System.Console.WriteLine(ResultHelper.helper(t));
                        return null;
                    }
                }
                finally
                {
                    // Releasing in finally keeps openLock from staying held if setting up the
                    // bridge or the connect call throws.
                    Monitor.Exit(openLock);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only when MA101_DisconnectBridge reports retCode.OK, and false both for a
        /// failed disconnect and for a busy openLock.
        /// </summary>
        public static bool close(BtypeCounter b)
        {
            if (Monitor.TryEnter(openLock))
            {
                try
                {
                    uint t = MA101.MA101_DisconnectBridge(b.bridge);
                    if (t == (uint)retCode.OK)
                        return true;
                    else
                        return false;
                }
                finally
                {
                    Monitor.Exit(openLock);
                }
            }
            else
            {
                return false;
            }
        }

        private BtypeCounter(MA101.MwBridge b)
        {
            bridge = b;
            transferLock = new object();
        }

        public MA101.MwBridge bridge;

        public object transferLock;
    }
}
