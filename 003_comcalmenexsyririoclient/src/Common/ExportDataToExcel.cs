/*
 * Builds exported table data as either a SpreadsheetML workbook (.xls) or CSV text, asks the user
 * for a path with a save dialog, and reports success or failure in a message box. Callers turn
 * each cell into text with Format, join a row's cells into a shared StringBuilder with
 * BuilderStringOfRow, and pass the finished text to ExportToExcel or ExportToCsv. Both steps must
 * use the same format string, "XLS" or "CSV". ExportToCsv_DataSearch instead opens the file and
 * returns the live writer, and AddContentToCsv appends further chunks to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Windows;

namespace com.calmenex.syririo.client.Common
{
    public class ExportDataToExcel
    {
        #region 导出到XLS文件 +static void ExportToExcel(String strBuffer)
        /// <summary>
        /// 导出到XLS文件
        /// </summary>
        /// <param name="strBuffer">导出数据内容</param>
        public static void ExportToExcel(String strBuffer)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = @"Excel Files (*.xls)|*.xls";
            // The suggested name is a 14-digit local timestamp (year, month, day, hour, minute,
            // second), so two exports in the same second suggest the same name.
            saveDialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            saveDialog.Title = ConvertUtils.GetResource("DATAEXPORT_FILEDIRECTORY");

            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel, and nothing is written.
            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    // OpenFile opens the chosen path for writing. The using block closes it before
                    // the success message, so an exception during writing reaches the catch and no
                    // success is shown.
                    using (StreamWriter writer = new StreamWriter(saveDialog.OpenFile()))
                    {
                        writer.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                        writer.WriteLine(@"<?mso-application progid=""Excel.Sheet""?>");
                        writer.WriteLine(@"<Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet""");
                        writer.WriteLine(@"xmlns:o=""urn:schemas-microsoft-com:office:office""");
                        writer.WriteLine(@"xmlns:x=""urn:schemas-microsoft-com:office:excel""");
                        writer.WriteLine(@"xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet""");
                        writer.WriteLine(@"xmlns:html=""http://www.w3.org/TR/REC-html40"">");
                        writer.WriteLine(@"<DocumentProperties xmlns=""urn:schemas-microsoft-com:office:office"">");
                        writer.WriteLine("<Author>CalmeNexSafe</Author>");
                        writer.WriteLine(@"<Created>" + DateTime.Now.ToLocalTime().ToLongDateString() + @"</Created>");
                        writer.WriteLine(@"<LastSaved>" + DateTime.Now.ToLocalTime().ToLongDateString() + @"</LastSaved>");
                        writer.WriteLine(@"<Company>CalmeNex Ltd.,</Company>");
                        writer.WriteLine(@"<VERSION>12.00</VERSION>");
                        writer.WriteLine(@"</DocumentProperties>");
                        writer.WriteLine(@"<Styles><Style ss:ID=""Default"" ss:Name=""Normal"">");
                        writer.WriteLine(@"<Alignment ss:Vertical=""Center""/>");
                        writer.WriteLine(@"<Font ss:FontName=""宋体"" x:CharSet=""134"" ss:Size=""12""/>");
                        writer.WriteLine(@"</Style></Styles>");
                        writer.WriteLine(@"<Worksheet ss:Name=""Sheet1"" xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet"">");
                        writer.WriteLine(@"<Table>");
                        // strBuffer goes in raw between the Table tags, so it must already be XML
                        // Row elements, as BuilderStringOfRow produces with "XLS", or the workbook
                        // XML will not parse.
                        writer.Write(strBuffer);
                        writer.WriteLine(@"</Table>");
                        writer.WriteLine("</Worksheet>");
                        writer.WriteLine("</Workbook>");
                    }
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    // The error is not rethrown: the user sees the localized failure text followed
                    // by the exception message, and the method returns.
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_FAILURE") + ex.Message, ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        }
        #endregion

        #region 导出到CSV文件 +static bool ExportToCsv(String strBuffer, String strFileName)
        /// <summary>
        /// 导出到CSV文件（界面调用）
        /// </summary>
        /// <param name="strBuffer">导出数据内容</param>
        /// <param name="strFileName">文件名称</param>
        /// <returns></returns>
        public static bool ExportToCsv(String strBuffer, String strFileName)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = @"Excel Files (*.csv)|*.csv";
            // The caller's name, an underscore and the 14-digit timestamp, so "cards" is suggested
            // as "cards_" followed by the time.
            saveDialog.FileName = strFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            saveDialog.Title = ConvertUtils.GetResource("DATAEXPORT_FILEDIRECTORY");

            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so choosing an existing file
                    // replaces its old contents.
                    using (FileStream fs = new FileStream(saveDialog.FileName, FileMode.Create))
                    {
                        // Encoding.Default is the process's default encoding, not a fixed UTF-8,
                        // so the bytes written depend on the machine.
                        using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                        {
                            sw.Write(strBuffer);
                            sw.Flush();
                            sw.Close();
                        }
                    }
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_FAILURE") + ex.Message, ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            // A cancel also returns false, so callers cannot tell a cancel from a failure by the
            // result alone.
            return false;
        }

        /// <summary>
        /// 导出到CSV文件（调用card_search中界面）
        /// </summary>
        /// <param name="strBuffer">导出数据内容</param>
        /// <param name="strFileName">文件名称</param>
        /// <returns></returns>
        public static StreamWriter ExportToCsv_DataSearch(String strBuffer, String strFileName)
        {
            // sw stays null when the dialog is cancelled or the file fails to open, and that null
            // tells the caller nothing was started.
            StreamWriter sw = null;
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = @"Excel Files (*.csv)|*.csv";
            saveDialog.FileName = strFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            saveDialog.Title = ConvertUtils.GetResource("DATAEXPORT_FILEDIRECTORY");

            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    // The stream and writer are left open and returned. The caller appends with
                    // AddContentToCsv and must close the writer to release the file.
                    FileStream fs = new FileStream(saveDialog.FileName, FileMode.Create);
                    sw = new StreamWriter(fs, Encoding.Default);
                    sw.Write(strBuffer);
                    // Flushing puts this first chunk on disk before any later appends.
                    sw.Flush();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_FAILURE") + ex.Message, ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            return sw;
        }
        #endregion

        #region 导出CSV文件，追加内容 +static void AddContentToCsv(StreamWriter sw, String strBuffer)
        /// <summary>
        /// 导出CSV文件，追加内容
        /// </summary>
        /// <param name="sw">文件流</param>
        /// <param name="strBuffer">文件内容</param>
        public static void AddContentToCsv(StreamWriter sw, String strBuffer)
        {
            try
            {
                // Each chunk is flushed at once. A null or closed writer throws here, and the
                // error is shown in a message box instead of propagating.
                sw.Write(strBuffer);
                sw.Flush();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_FAILURE") + ex.Message, ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region 格式化文本 +static String Format(String item, String strFormat)
        /// <summary>
        /// 格式化文本（删除换行，CSV格式，例加“”）
        /// </summary>
        /// <param name="item">原文</param>
        /// <param name="strFormat">格式（XLS或者CSV）</param>
        /// <returns>格式化之后的文本</returns>
        public static String Format(String item, String strFormat)
        {
            switch (strFormat)
            {
                case "XLS":
                    // Always typed as a String cell, with the item escaped as XML text.
                    return String.Format(@"<Cell><Data ss:Type=""String"">{0}</Data></Cell>", System.Security.SecurityElement.Escape(item));
                case "CSV":
                    // Quotes are doubled and CR/LF removed before wrapping in quotes, e.g. 2"\r\nx
                    // becomes "2""x". A null item throws at the first Replace.
                    return String.Format(@"""{0}""", item.Replace(@"""", @"""""").Replace("\n", "").Replace("\r", ""));
                default:
                    // Any other format string returns the text unchanged, with no quoting or
                    // escaping.
                    return item;
            }
        }
        #endregion

        #region 生成导出文本流 +static void BuilderStringOfRow(StringBuilder strBuilder, List<String> signLists, String strFormat)
        /// <summary>
        /// 生成导出文本流 
        /// </summary>
        /// <param name="strBuilder">StringBuilder</param>
        /// <param name="signLists">行数据List</param>
        /// <param name="strFormat">输出格式（XLS或者CSV）</param>
        public static void BuilderStringOfRow(StringBuilder strBuilder, List<String> signLists, String strFormat)
        {
            // The cells must already be formatted by Format with the same format string. An
            // unknown format appends nothing.
            switch (strFormat)
            {
                case "XLS":
                    strBuilder.AppendLine("<Row>");
                    // Each Cell element goes on its own line inside one Row element.
                    strBuilder.AppendLine(String.Join("\r\n", signLists.ToArray()));
                    strBuilder.AppendLine("</Row>");
                    break;
                case "CSV":
                    // One CSV line per call: the cells are joined by commas, and AppendLine adds
                    // the row break.
                    strBuilder.AppendLine(String.Join(",", signLists.ToArray()));
                    break;
            }
        }
        #endregion
    }
}
