/*
 * Turns a weather feed's numeric sky code into the number of a bundled weather icon, and carries
 * one forecast day's weekday label and its high and low temperature text. Setting skyCode stores
 * the converted number rather than the raw input. SkyImage builds its image URI from that stored
 * number on every read, so skyCode must be set before the image is requested.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace com.calmenex.syririo.client.UI.Weather
{
    internal class ForCastdata
    {

        /// <summary>
        /// Holds the converted icon number, not the feed code; it stays 0 until skyCode is first
        /// set with a matched value.
        /// </summary>
        private int skyCodeConvert;
        /// <summary>
        /// 转换天气代号
        /// </summary>
        public int skyCode
        {
            get
            {
                return this.skyCodeConvert;
            }
            // Reading skyCode back after a set returns the converted number, so setting 2 and then
            // reading gives 26, not 2.
            set
            {
                // Only inputs 0 through 32 are matched; any other value, negatives included,
                // matches no case and leaves the previously stored number untouched.
                switch (value)
                {
                    // Case 0 maps to 31, so a feed code of 0 still yields a different number from
                    // the field's unset default of 0.
                    case 0:
                        this.skyCodeConvert = 31;
                        break;
                    case 1:
                        this.skyCodeConvert = 29;
                        break;
                    case 2:
                        this.skyCodeConvert = 26;
                        break;
                    // Several feed codes share one icon: 3, 9 and 24 all become 9, and 7, 21, 22
                    // and 23 all become 35.
                    case 3:
                        this.skyCodeConvert = 9;
                        break;
                    case 4:
                        this.skyCodeConvert = 1;
                        break;
                    case 5:
                        this.skyCodeConvert = 2;
                        break;
                    case 6:
                        this.skyCodeConvert = 5;
                        break;
                    case 7:
                        this.skyCodeConvert = 35;
                        break;
                    case 8:
                        this.skyCodeConvert = 39;
                        break;
                    case 9:
                        this.skyCodeConvert = 9;
                        break;
                    case 10:
                        this.skyCodeConvert = 10;
                        break;
                    case 11:
                        this.skyCodeConvert = 6;
                        break;
                    case 12:
                        this.skyCodeConvert = 7;
                        break;
                    case 13:
                        this.skyCodeConvert = 13;
                        break;
                    case 14:
                        this.skyCodeConvert = 14;
                        break;
                    case 15:
                        this.skyCodeConvert = 15;
                        break;
                    case 16:
                        this.skyCodeConvert = 16;
                        break;
                    case 17:
                        this.skyCodeConvert = 41;
                        break;
                    case 18:
                        this.skyCodeConvert = 19;
                        break;
                    case 19:
                        this.skyCodeConvert = 5;
                        break;
                    case 20:
                        this.skyCodeConvert = 23;
                        break;
                    case 21:
                        this.skyCodeConvert = 35;
                        break;
                    case 22:
                        this.skyCodeConvert = 35;
                        break;
                    case 23:
                        this.skyCodeConvert = 35;
                        break;
                    case 24:
                        this.skyCodeConvert = 9;
                        break;
                    case 25:
                        this.skyCodeConvert = 10;
                        break;
                    case 26:
                        this.skyCodeConvert = 13;
                        break;
                    case 27:
                        this.skyCodeConvert = 14;
                        break;
                    case 28:
                        this.skyCodeConvert = 42;
                        break;
                    // Codes 29 through 32 all collapse onto the same icon number, 44.
                    case 29:
                        this.skyCodeConvert = 44;
                        break;
                    case 30:
                        this.skyCodeConvert = 44;
                        break;
                    case 31:
                        this.skyCodeConvert = 44;
                        break;
                    case 32:
                        this.skyCodeConvert = 44;
                        break;
                }
            }
        }

        /// <summary>
        /// 星期
        /// </summary>
        public string DayOfWeek { get; set; }
        /// <summary>
        /// 最高温
        /// </summary>
        public string HighTemperatureString { get; set; }
        /// <summary>
        /// 最低温
        /// </summary>
        public string LowTemperatureString { get; set; }
        /// <summary>
        /// Each read creates a new Image control with a new BitmapImage, so two reads return two
        /// separate controls rather than one shared instance.
        /// </summary>
        public Image SkyImage
        {
            get
            {
                Image img = new Image();
                // Example: a feed code of 1 becomes 29 and loads Resources/Images/Weather/29.png
                // from the syririo assembly. Every mapped number needs a matching png there.
                img.Source = new BitmapImage(new Uri(string.Format("/syririo;component/Resources/Images/Weather/{0}.png", skyCode), UriKind.RelativeOrAbsolute));
                return img;
            }
        }
    }
}
