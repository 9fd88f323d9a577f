/*
 * Downloads a URL to a local file in two ways. execute reads the body into memory, or streams it
 * when no length is given, and returns "OK" or the exception message. DownloadFile copies the body
 * in 1 KB chunks, reports progress to an optional ProgressBar through its dispatcher, and returns
 * a DownloadEnum that sorts failures by exception type. Both first create the folder named by
 * everything before the save path's last backslash.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Controls;

namespace com.calmenex.syririo.client.Common
{
	class FileDownload
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		/// <summary>
		/// Http下载请求
		/// </summary>
		public static string execute(string strDownFileURL, string strSavePath)
		{
			try
			{
				// A save path without a backslash makes LastIndexOf return -1, so Substring throws
				// and the catch returns that exception's message.
				string folder = strSavePath.Substring(0, strSavePath.LastIndexOf(@"\"));
				bool folderExists = Directory.Exists(folder);
				if (!folderExists)
				{
					Directory.CreateDirectory(folder);
				}

				WebRequest req = WebRequest.Create(strDownFileURL);
				WebResponse resp = req.GetResponse();
				long fileLen = resp.ContentLength;
				using (System.IO.Stream stream = resp.GetResponseStream())
				{
					// ContentLength is -1 when the response carries no length, so the body is
					// copied straight to the file instead of into a sized buffer.
					if (fileLen < 0)
					{
						using (FileStream fs = File.Create(strSavePath))
						{
							stream.CopyTo(fs);
						}
						return "OK";
					}
					// A length of 0 skips the loop and writes an empty file.
					byte[] fileBuff = new byte[fileLen];
					int contentLen = fileBuff.Length;
					int startIndex = 0;
					// fileLen does not change inside the loop, so it ends only on the break. That
					// happens when Read returns 0, either at end of stream or once contentLen
					// reaches 0 and nothing more is requested.
					while (fileLen > 0)
					{
						int length = stream.Read(fileBuff, startIndex, contentLen);
						if (length == 0)
						{
							break;
						}
						startIndex += length;
						contentLen -= length;
					}

					File.WriteAllBytes(strSavePath, fileBuff);
					fileBuff = null;
				}
			}
			catch (Exception e)
			{
				log.Error(string.Format("文件下载失败,下载地址:{0};保存地址:{1}", strDownFileURL, strSavePath), e);
				return e.Message;
			}

			return "OK";
		}

		/// <summary>
		/// Http下载请求
		/// </summary>
		public static Enums.DownloadEnum DownloadFile(string URL, string filename, ProgressBar prog)
		{
			Enums.DownloadEnum bl = Enums.DownloadEnum.OtherException;
			try
			{
				string path = filename.Substring(0, filename.LastIndexOf(@"\"));
				bool pathExists = Directory.Exists(path);
				if (!pathExists)
				{
					Directory.CreateDirectory(path);
				}
				HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
				HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse();
				long totalBytes = myrp.ContentLength;
				if (prog != null)
				{
					// Invoke runs the progress bar update on the bar's UI thread and waits until
					// it is done.
					prog.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
					{
						prog.Maximum = (int)totalBytes;
						prog.Value = 0;
					}));
				}
				using (Stream st = myrp.GetResponseStream())
				using (Stream so = new FileStream(filename, FileMode.Create))
				{
					long totalDownloadedByte = 0;
					byte[] by = new byte[1024];
					int osize = st.Read(by, 0, (int)by.Length);
					while (osize > 0)
					{
						totalDownloadedByte = osize + totalDownloadedByte;
						// DoEvents processes pending Windows messages between chunks.
						System.Windows.Forms.Application.DoEvents();
						so.Write(by, 0, osize);
						if (prog != null)
						{
							prog.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
							{
								prog.Value = (int)totalDownloadedByte;
							}));
						}
						osize = st.Read(by, 0, (int)by.Length);
					}

					so.Close();
					st.Close();
				}

				bl = Enums.DownloadEnum.Success;
			}
			catch (WebException)
			{
				bl = Enums.DownloadEnum.NetWorkException;
			}
			catch (System.IO.IOException)
			{
				bl = Enums.DownloadEnum.IOException;
			}
			catch (ProtocolViolationException)
			{
				bl = Enums.DownloadEnum.ProtocolViolationException;
			}
			catch (Exception)
			{
				bl = Enums.DownloadEnum.OtherException;
			}
			return bl;

		}
	}
}
