/*
 * Uploads a fixed set of advertising images to the bill counter. transfer converts every file to a
 * 480 x 320 RGB565 buffer and waits for countingEvent. Then, under TransferLock, it announces the
 * upload with imgAdvNorFlash, sends each image in 512-byte chunks with imgAdvSend and finishes
 * with imgSendOver. Only the announcement waits for a device reply; the chunks are written one
 * after another without acknowledgement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class imgAdvertisingTransfer : BillCounterTransferBase
    {
        private const int timeOut = 15000;
        public imgAdvertisingTransfer(wrBillCounter bc)
            : base(bc)
        {
            this.myBillCounter.registCmd((int)CMD.YTPAF_CMD_IMG_ADV, this);
        }
        public override void Dispose()
        {
            this.myBillCounter.unRegistCmd((int)CMD.YTPAF_CMD_IMG_ADV);
        }

        /// <summary>
        /// Returns false unless exactly MAX_ADVERTISING_NUM files are given and every one converts.
        /// bmpEncoder leaves out an image smaller than 480 x 320, which makes the second count
        /// check fail. Exceptions from loading a file propagate to the caller.
        /// </summary>
        public bool transfer(List<string> fileList)
        {
            #region check file
            if (fileList.Count != Common.myDefine.MAX_ADVERTISING_NUM)
            {
                return false;
            }
            List<byte[]> bmpDataList = new List<byte[]>();
            foreach (string file in fileList)
            {
                bmpEncoder(file, bmpDataList);
            }
            if (bmpDataList.Count != Common.myDefine.MAX_ADVERTISING_NUM)
            {
                return false;
            }
            #endregion
            #region send data
            // Blocks with no timeout until countingEvent is set.
            this.myBillCounter.countingEvent.WaitOne();
            lock (this.myBillCounter.TransferLock)
            {
                try
                {
                    this.myBillCounter.isBusy = true;
                    //norflash prepare
                    if (imgAdvNorFlash((ushort)myDefine.MAX_ADVERTISING_NUM, (uint)307200, (ushort)2) == false)
                    {
                        this.myBillCounter.isBusy = false;
                        return false;
                    }
                    //send image
                    for (int i = 0; i < bmpDataList.Count; i++)
                    {
                        if (imgAdvSend((ushort)i, bmpDataList[i]) == false)
                        {
                            this.myBillCounter.isBusy = false;
                            return false;
                        }
                    }
                }
                finally
                {
                    // imgSendOver is sent on every exit from the lock, including after a failed
                    // announcement or chunk.
                    this.myBillCounter.isBusy = false;
                    imgSendOver();
                }
            }
        #endregion
            return true;
        }

        /// <summary>
        /// Converts the top-left 480 x 320 pixels to RGB565, two bytes per pixel in low-high order,
        /// giving 307200 bytes; larger images are cropped. For a pixel (255, 128, 64): 31 &lt;&lt;
        /// 11 = 63488, 32 &lt;&lt; 5 = 1024 and 64 &gt;&gt; 3 = 8, summing to 64520 = 0xFC08, which
        /// is stored as 0x08 then 0xFC.
        /// </summary>
        private void bmpEncoder(string filePath,List<byte[]> data)
        {
            byte[] imgBuff = new byte[307200];

            Bitmap fileBitmap = new Bitmap(filePath);
            if (fileBitmap.Width < 480 || fileBitmap.Height < 320)
            {
                return;
            }

            for (int h = 0; h < 320; h++)
            {
                for (int w = 0; w < 480; w++)
                {
                    Color pixel = fileBitmap.GetPixel(w, h);
                    int re = pixel.R >> 3 << 11;
                    int gr = pixel.G >> 2 << 5;
                    int bl = pixel.B >> 3;
                    ushort rgb565 = (ushort)(re + gr + bl);
                    imgBuff[h * 480 * 2 + 2 * w] = (byte)(rgb565);
                    imgBuff[h * 480 * 2 + 2 * w + 1] = (byte)(rgb565 >> 8);
                }
            }
            if (imgBuff != null)
            {
                data.Add(imgBuff);
            }
        }
        /// <summary>
        /// The eight-byte payload holds the image count (2 bytes), the size of each image (4 bytes)
        /// and the pixel format (2 bytes). The device has 15 seconds to reply, and bytes 6 and 7 of
        /// the reply must equal NO_ERROR.
        /// </summary>
        private bool imgAdvNorFlash(ushort imgCount,uint imgSize,ushort pixelFormat)
        {
            byte[] tmpBuff = new byte[8];
            
            Array.Copy(BitConverter.GetBytes(imgCount), 0, tmpBuff, 0, 2);
            Array.Copy(BitConverter.GetBytes(imgSize), 0, tmpBuff, 2, 4);
            Array.Copy(BitConverter.GetBytes(pixelFormat), 0, tmpBuff, 6, 2);

            byte[] cmd = this.generateCmd((int)FRAME_LENGTH.YTPAF_CMD_IMG_ADV_NORFLASH, (int)CMD.YTPAF_CMD_IMG_ADV, tmpBuff);

            if (this.myBillCounter.writeCmd(cmd) == false)
            {
                return false;
            }
            else if (this.wait(timeOut) == false)
            {
                return false;
            }
            else if (BitConverter.ToUInt16(this.getResult.data, 6) != (ushort)ERROR.NO_ERROR)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each chunk payload is the image index, the chunk length and up to 512 data bytes, padded
        /// to 516 bytes. A 307200-byte image makes 600 full chunks of 512.
        /// </summary>
        private bool imgAdvSend(ushort imgIndex, byte[] imgData)
        {
            //check
            if (imgIndex >= myDefine.MAX_ADVERTISING_NUM)
            {
                return false;
            }
            if (imgData.Length != 307200)
            {
                return false;
            }

            byte[] tmpBuff = null;

            //packege transfer
            int packageNum = imgData.Length / 512;
            int residue = imgData.Length % 512;
            for (int i = 0; i < packageNum; i++)
            {

                tmpBuff = new byte[512 + 4];
                Array.Copy(BitConverter.GetBytes(imgIndex), 0, tmpBuff, 0, 2);
                Array.Copy(BitConverter.GetBytes((ushort)(512)), 0, tmpBuff, 2, 2);
                Array.Copy(imgData, i * 512, tmpBuff, 4, 512);

                //send
                byte[] cmd = this.generateCmd(526, (int)CMD.YTPAF_CMD_IMG_ADV_TRANS, tmpBuff);
                if (this.myBillCounter.writeCmd(cmd) == false)
                {
                    return false;
                }
            }
            //resdue transfer
            if (residue != 0)
            {
                tmpBuff = new byte[512 + 4];
                Array.Copy(BitConverter.GetBytes(imgIndex), 0, tmpBuff, 0, 2);
                Array.Copy(BitConverter.GetBytes((ushort)(residue)), 0, tmpBuff, 2, 2);
                Array.Copy(imgData, packageNum * 512, tmpBuff, 4, residue);

                //send
                byte[] cmd = this.generateCmd(526, (int)CMD.YTPAF_CMD_IMG_ADV_TRANS, tmpBuff);
                if (this.myBillCounter.writeCmd(cmd) == false)
                {
                    return false;
                }
            }
            
            return true;
        }

        private void imgSendOver()
        {
            // The end command carries no payload.
            byte[] cmd = this.generateCmd((int)FRAME_LENGTH.YTPAF_CMD_IMG_ADV_OVER, (int)CMD.YTPAF_CMD_IMG_ADV_OVER, null);

            this.myBillCounter.writeCmd(cmd);
        }
    }
}
