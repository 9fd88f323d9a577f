using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 压缩、解压缩 zip 文件
    /// </summary>
    public static class FileZip
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 解压缩 zip 文件到 destDir（已有文件覆盖）；files 为解出的文件相对 destDir 的路径
        /// </summary>
        public static bool DeCompressionZip(string zipFile, string destDir, out List<string> files)
        {
            files = new List<string>();
            try
            {
                using (ZipFile zip = new ZipFile(zipFile))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        if (!entry.IsFile)
                        {
                            continue;
                        }
                        string name = entry.Name.Replace('/', Path.DirectorySeparatorChar);
                        string target = Path.Combine(destDir, name);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        using (Stream input = zip.GetInputStream(entry))
                        using (FileStream output = File.Create(target))
                        {
                            input.CopyTo(output);
                        }
                        files.Add(name);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("解压缩文件失败：" + zipFile, ex);
                return false;
            }
        }

        /// <summary>
        /// 把文件（不带目录）压缩成 zipName；password 为空时不加密
        /// </summary>
        public static bool CreateZipFile(string[] fileNames, string zipName, string password)
        {
            try
            {
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipName)))
                {
                    zip.SetLevel(9);
                    if (!String.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }
                    foreach (string fileName in fileNames)
                    {
                        ZipEntry entry = new ZipEntry(Path.GetFileName(fileName));
                        entry.DateTime = File.GetLastWriteTime(fileName);
                        zip.PutNextEntry(entry);
                        using (FileStream input = File.OpenRead(fileName))
                        {
                            input.CopyTo(zip);
                        }
                        zip.CloseEntry();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("压缩文件失败：" + zipName, ex);
                return false;
            }
        }
    }
}
