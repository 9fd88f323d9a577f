using System.Threading;

namespace EvroRel.Common
{
    /// <summary>
    /// Process-wide state of the connected counter. Each setX stores the value and, when it
    /// changed, raises the matching event; getX reads it.
    /// </summary>
    public static class GlobalStatus
    {
        public delegate void deleOperator(string operatorId);
        public delegate void deleType(int type);

        /// <summary>
        /// 点钞机登录的柜员变化
        /// </summary>
        public static event deleOperator operatorChange;
        public static event deleType languageChanged;
        public static event deleType busynessTypeChanged;
        public static event deleType currencyTypeChanged;

        /// <summary>
        /// "" when nothing is connected, else "A", "B" or "ZRB".
        /// </summary>
        public static string CounterType = "";
        public static bool Devicestatus;

        public static Thread BtypeHeartBeat;
        public static Thread ZRBtypeHeartBeat;
        public static EvroRel.BtypeCounter.BtypeCounter BtypeCounter;
        public static string BtypeVersion;
        public static string ZRBtypeVersion;

        /// <summary>
        /// Set when the counter ends a batch; the reader of ObjectQuene clears it.
        /// </summary>
        public static bool ReadStop { get; set; }

        public static string OEMphoneNum1 { get; private set; }
        public static string OEMphoneNum2 { get; private set; }
        public static string OEMwebsite { get; private set; }

        private static int language;
        private static int busynessType;
        private static int currencyType;

        public static string setOEMphoneNum1
        {
            set { OEMphoneNum1 = value; }
        }

        public static string setOEMphoneNum2
        {
            set { OEMphoneNum2 = value; }
        }

        public static string setOEMwebsite
        {
            set { OEMwebsite = value; }
        }

        public static int getLanguage
        {
            get { return language; }
        }

        public static int setLanguage
        {
            set { change(ref language, value, languageChanged); }
        }

        public static int getBusynessType
        {
            get { return busynessType; }
        }

        public static int setBusynessType
        {
            set { change(ref busynessType, value, busynessTypeChanged); }
        }

        public static int getCurrencyType
        {
            get { return currencyType; }
        }

        public static int setCurrencyType
        {
            set { change(ref currencyType, value, currencyTypeChanged); }
        }

        private static void change(ref int field, int value, deleType changed)
        {
            if (field != value)
            {
                field = value;
                if (changed != null)
                {
                    changed(value);
                }
            }
        }

        /// <summary>
        /// A teller logged in on the counter's panel, as the heartbeat reports it; every login is
        /// passed on, the same teller again included.
        /// </summary>
        public static string setOperator
        {
            set
            {
                deleOperator handler = operatorChange;
                if (handler != null)
                {
                    handler(value);
                }
            }
        }
    }
}
