/*
 * Downloads the image of a rejected note from the bill counter row by row and saves it as an 8-bit
 * grayscale BMP. transfer asks for package 0, reads the image size and package count from its
 * reply, then asks for each following package. It copies each reply's row into one buffer and
 * yields a progress percentage after every row. getPackage does one request and reply, and
 * BuiltGrayBitmap writes the finished buffer to a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class fakeNoteImgUploadTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;
        public fakeNoteImgUploadTransfer(wrBillCounter bc)
            : base(bc)
        {
            this.myBillCounter.registCmd((int)CMD.FAKENOTE_BMP_PACKAGE, this);
        }
        public override void Dispose()
        {
            this.myBillCounter.unRegistCmd((int)CMD.FAKENOTE_BMP_PACKAGE);
        }

        /// <summary>
        /// Iterator: nothing is sent until the caller starts enumerating, and the file is written
        /// only if enumeration runs to the end. TransferLock is held across each yield, so the
        /// caller's loop body runs while other transfers are blocked. If isBusy is already set, it
        /// yields nothing.
        /// </summary>
        public IEnumerable<int> transfer(string url, int type)
        {
            byte[] fakeNoteImage = null;
            byte[] fakeNoteByte = null;
            byte[] byteTmp = new byte[2];
            int count = 0;
            int width = 0;
            int height = 0;
            int pack = 0;
            bool isSucc = false;
            int retry = 0;
            if (myBillCounter.isBusy == false)
            {
                lock (this.myBillCounter.TransferLock)
                {
                    try
                    {
                        this.myBillCounter.isBusy = true;
                        isSucc = false;
                        // Package 0 is tried up to five times before giving up.
                        for (int i = 0; i < 5; i++)
                        {
                            fakeNoteImage = getPackage(type, 0);
                            if (fakeNoteImage != null)
                            {
                                isSucc = true;
                                break;
                            }
                        }
                        if (isSucc == false)
                        {
                            myBillCounter.isBusy = false;
                            yield break;
                        }
                        // Reply layout read here: offset 8 holds the package index, 10 the width,
                        // 12 the height and 14 the package count, all 16-bit; pixel bytes start at
                        // 16.
                        Array.Copy(fakeNoteImage, 14, byteTmp, 0, 2);
                        count = BitConverter.ToUInt16(byteTmp, 0);

                        Array.Copy(fakeNoteImage, 10, byteTmp, 0, 2);
                        width = BitConverter.ToUInt16(byteTmp, 0);

                        Array.Copy(fakeNoteImage, 12, byteTmp, 0, 2);
                        height = BitConverter.ToUInt16(byteTmp, 0);

                        Array.Copy(fakeNoteImage, 8, byteTmp, 0, 2);
                        pack = BitConverter.ToUInt16(byteTmp, 0);
                        // Each package carries one row of width bytes, stored at row pack, so the
                        // buffer is count * width bytes. The height must fit within count rows,
                        // and the reply must hold a full row.
                        if (count == 0 || width == 0 || height == 0 || height > count || pack >= count
                            || fakeNoteImage.Length < 16 + width)
                        {
                            myBillCounter.isBusy = false;
                            yield break;
                        }
                        fakeNoteByte = new byte[count * width];
                        Array.Copy(fakeNoteImage, 16, fakeNoteByte, pack * width, width);
                        // Progress is an integer percent: with count 3 the yields are 33, 66 and
                        // 100.
                        int bi = 100 / count;
                        yield return bi;
                        retry = 0;
                        // Asks for the package after the one last received, so the index the
                        // device reports decides the next request. Six failures in a row end the
                        // download without saving; retry goes back to 0 after each good row.
                        while (pack + 1 < count)
                        {
                            fakeNoteImage = getPackage(type, pack + 1);
                            if (fakeNoteImage == null)
                            {
                                retry++;
                                if (retry > 5)
                                {
                                    myBillCounter.isBusy = false;
                                    yield break;
                                }
                                continue;
                            }
                            Array.Copy(fakeNoteImage, 8, byteTmp, 0, 2);
                            int nextPack = BitConverter.ToUInt16(byteTmp, 0);
                            if (nextPack >= count || fakeNoteImage.Length < 16 + width)
                            {
                                retry++;
                                if (retry > 5)
                                {
                                    myBillCounter.isBusy = false;
                                    yield break;
                                }
                                continue;
                            }
                            pack = nextPack;
                            Array.Copy(fakeNoteImage, 16, fakeNoteByte, pack * width, width);
                            bi = (pack + 1) * 100 / count;
                            yield return bi;
                            retry = 0;
                        }
                    }
                    finally
                    {
                        // Runs on every exit, including yield break and early disposal of the
                        // enumerator, so isBusy is cleared and the lock is released.
                        myBillCounter.isBusy = false;
                    }
                }
                BuiltGrayBitmap(url, fakeNoteByte, width, height);
            }
        }

        /// <summary>
        /// One request and reply. The four-byte payload holds the first two bytes of
        /// BitConverter.GetBytes(type), then those of index. The reply must arrive within 300 ms
        /// with at least 16 bytes of data; otherwise null is returned.
        /// </summary>
        private byte[] getPackage(int type, int index)
        {
            byte[] typeByte = new byte[4];

            Array.Copy(BitConverter.GetBytes(type), 0, typeByte, 0, 2);
            Array.Copy(BitConverter.GetBytes(index), 0, typeByte, 2, 2);

            byte[] sendCmd = this.generateCmd(14, (int)CMD.FAKENOTE_BMP_PACKAGE, typeByte);
            if (this.myBillCounter.writeCmd(sendCmd) == false)
            {
                return null;
            }
            else if (this.wait(timeOut) == false)
            {
                return null;
            }
            else
            {
                byte[] data = this.getResult.data;
                if (data == null || data.Length < 16)
                {
                    return null;
                }
                return data;
            }
        }

        /// <summary>
        /// Builds an 8-bit indexed bitmap from width * height bytes, one byte per pixel, and saves
        /// it as a BMP at url. Bitmap rows are padded to a multiple of four bytes, so after each
        /// row the index skips Stride - Width bytes; width 250 gives stride 252 and two padding
        /// bytes.
        /// </summary>
        public static Bitmap BuiltGrayBitmap(string url, byte[] rawValues,int width, int height)
        {
            using (Bitmap grayBitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed))
            {
                BitmapData bmpData = grayBitmap.LockBits(new Rectangle(0, 0, width, height),
                   ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                // row by row copy 
                int stride = bmpData.Stride - bmpData.Width;
                IntPtr scan0 = bmpData.Scan0;
                int nVals = bmpData.Stride * bmpData.Height;
                byte[] nPixels = new byte[nVals];
                int indexImg = 0;
                int indexPixel = 0;
                for (int y1 = 0; y1 < height; ++y1)
                {
                    for (int x = 0; x < width; ++x)
                    {
                        nPixels[indexPixel++] = rawValues[indexImg++];
                    }
                    indexPixel += stride;
                }
                Marshal.Copy(nPixels, 0, scan0, nVals);
                grayBitmap.UnlockBits(bmpData);
                ColorPalette tempPalette;
                // ColorPalette has no public constructor, so a palette is taken from a throwaway
                // 8-bit bitmap and filled with 256 gray levels, entry z being (z, z, z).
                using (Bitmap bitmap1 = new Bitmap(1, 1, PixelFormat.Format8bppIndexed))
                {
                    tempPalette = bitmap1.Palette;
                }
                for (int z = 0; z < 256; z++)
                {
                    tempPalette.Entries[z] = Color.FromArgb(z, z, z);
                }
                grayBitmap.Palette = tempPalette;
                grayBitmap.Save(url, ImageFormat.Bmp);
                return grayBitmap;
            }
        }
    }
}
