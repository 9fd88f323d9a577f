/*
 * Pulls a colour image from the bill counter one row at a time over command 0x1100 and hands the
 * caller the growing bitmap after every row. transfer picks the H or L set of three channel codes
 * and runs getWholeImg for each in turn. getWholeImg asks getPackage for row packets, and
 * getPackage writes each request and waits for the reply routed here by the constructor's
 * registration. All channel passes paint into the one shared bmp, and lastResult carries each
 * pass's outcome back to transfer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvroRel.Common;
using System.Drawing;

namespace EvroRel.UsbTransfer
{
    public class rgbImgUploadTransfer : BillCounterTransferBase
    {
        /// <summary>
        /// Channel codes sent as the request type: the 0x01xx set reads each packet's samples in
        /// reverse order and the 0x02xx set in forward order; the low byte picks red, green or
        /// blue.
        /// </summary>
        const int HR = 0X0109;
        const int HG = 0X010A;
        const int HB = 0X010B;
        const int LR = 0X0209;
        const int LG = 0X020A;
        const int LB = 0X020B;

        const int timeOut = 300;
        public rgbImgUploadTransfer(wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1100, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1100);
        }

        /// <summary>
        /// Set from each channel's first packet: width holds the samples per row and height the
        /// bitmap height, not the row count that getWholeImg keeps in its own local width.
        /// </summary>
        private int width, height;
        /// <summary>
        /// Each failure path sets this false before ending its sequence, and transfer reads it
        /// between channels to decide whether to continue.
        /// </summary>
        private bool lastResult;   //如果正确获得一副图则为true，否则为false
        /// <summary>
        /// Created on the first good header and kept for the life of this object, so later channels
        /// and later transfers draw over the same pixels.
        /// </summary>
        private Bitmap bmp;
        private Color color;
        public bool getLastResult
        {
            get
            {
                return lastResult;
            }
        }

        /// <summary>
        /// Returns a lazy sequence: nothing is sent until the caller enumerates. The lock and
        /// isBusy stay held while the iterator is suspended between yields, until the sequence ends
        /// or its enumerator is disposed. type 1 selects the 0x01xx channels; any other value
        /// selects 0x02xx. Every yielded item is the same Bitmap object, updated in place.
        /// </summary>
        public IEnumerable<Bitmap> transfer(int type)
        {
            // A transfer already marked busy makes this one yield nothing and report failure.
            if (myBillCounter.isBusy)
            {
                lastResult = false;
                yield break;
            }
            lock (myBillCounter.TransferLock)
            {
                try
                {
                    myBillCounter.isBusy = true;
                    if (type == 1)
                    {
                        foreach (Bitmap b in getWholeImg(HR))
                        {
                            yield return b;
                        }
                        // Checked after each channel so a failed row stops the remaining channels;
                        // Dispose here removes the 0x1100 registration before the sequence ends.
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        foreach (Bitmap b in getWholeImg(HG))
                        {
                            yield return b;
                        }
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        foreach (Bitmap b in getWholeImg(HB))
                        {
                            yield return b;
                        }
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        lastResult = true;
                    }
                    else
                    {
                        foreach (Bitmap b in getWholeImg(LR))
                        {
                            yield return b;
                        }
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        foreach (Bitmap b in getWholeImg(LG))
                        {
                            yield return b;
                        }
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        foreach (Bitmap b in getWholeImg(LB))
                        {
                            yield return b;
                        }
                        if (!getLastResult)
                        {
                            myBillCounter.isBusy = false;
                            Dispose();
                            yield break;
                        }
                        lastResult = true;
                    }
                }
                finally
                {
                    // Runs on completion, on early exit and when the caller stops enumerating, so
                    // isBusy is cleared in each case.
                    myBillCounter.isBusy = false;
                }
            }
        }

        /// <summary>
        /// misc holds the low two bytes of type, then of index, so type 0x0109 with index 3 gives
        /// 09 01 03 00 on a little-endian host. No lock is taken here; it runs inside the one
        /// transfer holds. Returns the reply data, or null when the write fails or no reply arrives
        /// in time.
        /// </summary>
        private byte[] getPackage(int type, int index)
        {
            byte[] misc = new byte[4];
            Array.Copy(BitConverter.GetBytes(type), 0, misc, 0, 2);
            Array.Copy(BitConverter.GetBytes(index), 0, misc, 2, 2);

            byte[] cmd = generateCmd(14, 0x1100, misc);
            if (!myBillCounter.writeCmd(cmd))
            {
                return null;
            }
            if (!wait(timeOut))
            {
                return null;
            }
            return getResult.data;
        }

        /// <summary>
        /// Packet layout as read here: row index at offset 8, samples per row at 10, bitmap height
        /// at 12, row count at 14, samples from 16 onward. The shared bitmap is yielded after each
        /// row is written.
        /// </summary>
        private IEnumerable<Bitmap> getWholeImg(int type)
        {
            ///*******不要把状态机用在trycatch类的函数里*********//
            Bitmap btmp;
            byte[] r = null;
            byte[] index = new byte[2];
            int width = 0, height = 0, now = 0, i;
            bool bConnected = false;
            int x = 0;
            // Up to five tries for the row 0 packet; if all return null the channel fails without
            // yielding anything.
            for(x = 0;x<5;x++)
            {
                r = getPackage(type, 0);
                if (r != null)
                {
                    bConnected = true;
                    break;
                }
            }
            if (!bConnected)
            {
                lastResult = false;
                yield break;
            }
            // Local width becomes the number of rows to fetch and local height the samples per
            // row; each row is drawn along x at y = now, so 640 samples fill x 0 to 639 of one
            // bitmap row.
            Array.Copy(r, 14, index, 0, 2);
            width = BitConverter.ToUInt16(index, 0);
            Array.Copy(r, 10, index, 0, 2);
            height = BitConverter.ToUInt16(index, 0);
            this.width = height;
            Array.Copy(r, 12, index, 0, 2);
            this.height = BitConverter.ToUInt16(index, 0);
            Array.Copy(r, 8, index, 0, 2);
            now = BitConverter.ToUInt16(index, 0);
            // A zero row count, sample count or bitmap height ends the channel as a failure before
            // the bitmap is touched.
            if (width == 0 || height == 0 || this.height == 0)
            {
                lastResult = false;
                yield break;
            }
            // Only the first header sets the bitmap size; later headers with other dimensions
            // still draw into the existing bitmap.
            if (bmp == null)
            {
                this.bmp = new Bitmap(height, this.height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
            for (i = 0; i < height; i++)
            {
                // Reading the pixel first keeps the components that earlier channel passes wrote.
                color = bmp.GetPixel(i, now);
                switch (type)
                {
                    case HR: //HL
                        {
                            // Reverse read: at i = 0 it takes r[16 + height - 1]. Each sample is
                            // scaled by 2.5 and capped at 255, so 100 becomes 250 and 102 becomes
                            // 255.
                            int tmp = r[16 + height - 1 - i];
                            double tmpR;
                            tmpR = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb((Int32)tmpR, color.G, color.B);
                            break;
                        }
                    case LR:
                        {
                            // L channels take samples in packet order, so x = i reads r[16 + i],
                            // while H channels mirror the row.
                            int tmp = r[16 + i];
                            double tmpR;
                            tmpR = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb((Int32)tmpR, color.G, color.B);
                            break;
                        }
                    case HG:
                        {
                            int tmp = r[16 + height - 1 - i];
                            double tmpG;
                            tmpG = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb(color.R, (Int32)tmpG, color.B);
                            break;
                        }
                    case LG:
                        {
                            int tmp = r[16 + i];
                            double tmpG;
                            tmpG = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb(color.R, (Int32)tmpG, color.B);
                            break;
                        }
                    case HB:
                        {
                            int tmp = r[16 + height - 1 - i];
                            double tmpB;
                            tmpB = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb(color.R, color.G, (Int32)tmpB);
                            break;
                        }
                    case LB:
                        {
                            int tmp = r[16 + i];
                            double tmpB;
                            tmpB = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                            color = Color.FromArgb(color.R, color.G, (Int32)tmpB);
                            break;
                        }
                }
                bmp.SetPixel(i, now, color);
            }
            btmp = this.bmp;
            yield return btmp;
            ///*******不要把状态机用在trycatch类的函数里*********//
            x = 0;
            // Requests row now + 1 but draws the row index the reply reports, and the next request
            // follows from it; with a row count of 3 it fetches rows 1 and 2 and stops once now
            // reaches 2.
            while (now < width - 1)
            {
                r = getPackage(type, now + 1);
                // x counts consecutive failures for the same row and resets after each good one;
                // continue retries that row, and the sixth failure in a row ends the channel as a
                // failure.
                if (r == null)
                {
                    x++;
                    if (x > 5)
                    {
                        lastResult = false;
                        yield break;
                    }
                    continue;
                }
                Array.Copy(r, 8, index, 0, 2);
                now = BitConverter.ToUInt16(index, 0);
                for (i = 0; i < height; i++)
                {
                    color = bmp.GetPixel(i, now);
                    switch (type)
                    {
                        // Same channel codes as the constants, written as literals, with the same
                        // reverse and forward reading.
                        case 0x0109:
                            {
                                int tmp = r[16 + height - 1 - i];
                                double tmpR;
                                tmpR = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb((Int32)tmpR, color.G, color.B);
                                break;
                            }
                        case 0x0209:
                            {
                                int tmp = r[16 + i];
                                double tmpR;
                                tmpR = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb((Int32)tmpR, color.G, color.B);
                                break;
                            }
                        case 0x010A:
                            {
                                int tmp = r[16 + height - 1 - i];
                                double tmpG;
                                tmpG = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb(color.R, (Int32)tmpG, color.B);
                                break;
                            }
                        case 0x020A:
                            {
                                int tmp = r[16 + i];
                                double tmpG;
                                tmpG = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb(color.R, (Int32)tmpG, color.B);
                                break;
                            }
                        case 0x010B:
                            {
                                int tmp = r[16 + height - 1 - i];
                                double tmpB;
                                tmpB = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb(color.R, color.G, (Int32)tmpB);
                                break;
                            }
                        case 0x020B:
                            {
                                int tmp = r[16 + i];
                                double tmpB;
                                tmpB = tmp * 2.5 > 255 ? 255 : tmp * 2.5;
                                color = Color.FromArgb(color.R, color.G, (Int32)tmpB);
                                break;
                            }
                    }
                    bmp.SetPixel(i, now, color);
                }
                btmp = this.bmp;
                yield return btmp;
                x = 0;
            }
            lastResult = true;                                                 //本次传输结束
        }



        /// <summary>
        /// Builds a bitmap from row-major red, green and blue arrays of width samples per row,
        /// mirrored left to right. Each pair of adjacent input rows gives three output rows: the
        /// first row, then one third and two thirds of the way to the next, so the last input row
        /// is never drawn itself. Returns false if the arrays differ in length or if drawing or
        /// saving throws.
        /// </summary>
        private bool saveAsBmpReserve(string url, int width, int height, byte[] r, byte[] g, byte[] b)
        {
            int i, j;
            int rl, rr;
            if ((r.Length != g.Length) || (r.Length != b.Length))
            {
                return false;
            }
            using (Bitmap bmp = new Bitmap(width, (height - 1) * 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                try
                {
                    for (j = 0; j < height - 1; j++)
                    {
                        for (i = 0; i < width; i++)
                        {
                            rl = j * width + i; //当前行
                            rr = (j + 1) * width + i; //右一行
                            int delR, delG, delB;
                            delR = r[rr] - r[rl];
                            delG = g[rr] - g[rl];
                            delB = b[rr] - b[rl];
                            Color c = Color.FromArgb((int)(r[rl]), (int)(g[rl]), (int)(b[rl]));
                            bmp.SetPixel(width - i - 1, 3 * j, c);      //画当前行，右下角为(0,0)
                            // Integer steps toward the next row: from 30 to 90 the three rows get
                            // 30, 50 and 70; a negative difference truncates toward zero, so -5
                            // gives steps of -1 and -3.
                            c = Color.FromArgb(r[rl] + delR / 3, g[rl] + delG / 3, b[rl] + delB / 3);
                            bmp.SetPixel(width - i - 1, 3 * j + 1, c);  //画两行中间行，右下角为(0,0)
                            c = Color.FromArgb(r[rl] + delR * 2 / 3, g[rl] + delG * 2 / 3, b[rl] + delB * 2 / 3);
                            bmp.SetPixel(width - i - 1, 3 * j + 2, c);  //画右一行，右下角为(0,0)
                        }
                    }
                    // The file is written only after every pixel is set; any exception from an
                    // index or from the save becomes a false result.
                    bmp.Save(url, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same interpolation and failure results as saveAsBmpReserve, but with x = i, keeping the
        /// input left-to-right order.
        /// </summary>
        private bool saveAsBmp(string url, int width, int height, byte[] r, byte[] g, byte[] b)
        {
            int i, j;
            int rl, rr;
            if ((r.Length != g.Length) || (r.Length != b.Length))
            {
                return false;
            }
            using (Bitmap bmp = new Bitmap(width, (height - 1) * 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                try
                {
                    for (j = 0; j < height - 1; j++)
                    {
                        for (i = 0; i < width; i++)
                        {
                            rl = j * width + i; //当前行
                            rr = (j + 1) * width + i; //右一行
                            int delR, delG, delB;
                            delR = r[rr] - r[rl];
                            delG = g[rr] - g[rl];
                            delB = b[rr] - b[rl];
                            Color c = Color.FromArgb((int)(r[rl]), (int)(g[rl]), (int)(b[rl]));
                            bmp.SetPixel(i, 3 * j, c);                                  //画当前行
                            c = Color.FromArgb(r[rl] + delR / 3, g[rl] + delG / 3, b[rl] + delB / 3);
                            bmp.SetPixel(i, 3 * j + 1, c);                              //画两行中间行
                            c = Color.FromArgb(r[rl] + delR * 2 / 3, g[rl] + delG * 2 / 3, b[rl] + delB * 2 / 3);
                            bmp.SetPixel(i, 3 * j + 2, c);                              //画右一行
                        }
                    }
                    bmp.Save(url, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }


    }
}
