/*
 * Checks that a cell built by ExportDataToExcel.Format for the XLS kind keeps & and < as text, so
 * the text reads back unchanged when the cell is parsed as XML.
 */
using System.Xml.Linq;
using com.calmenex.syririo.client.Common;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The counted notes as the client exports them.
    /// </summary>
    public class RecordTests
    {
        [Fact]
        public void SpreadsheetCellKeepsMarkupCharactersAsText()
        {
            string cell = ExportDataToExcel.Format("A&B <1>", "XLS");
            // The wrapper row declares the ss prefix, so a cell that uses ss: names still parses.
            XElement row = XElement.Parse("<Row xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">" + cell + "</Row>");
            Assert.Equal("A&B <1>", row.Value);
        }
    }
}
