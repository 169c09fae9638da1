/*
 * Runs Program.Main end to end: tracking lists serialized with XML_Tasks go into a fresh temporary
 * folder, Main writes a report from it, and ClosedXML reads the workbook back; with one argument
 * Main should return 1 and write nothing.
 */
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace PST_Migrator_Tracking_File_Reporter.Tests
{
    public class ReportTests
    {
        [Fact]
        public void Main_WritesOneRowPerArchiveFromEveryTrackingFile()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            XML_Tasks xmlTasks = new XML_Tasks();
            var laptop = new OBRARO_PST_Track_List();
            laptop.obraroTrackPSTs.Add(new OBRARO_PST_Track { Path = @"C:\Users\jdoe\archive.pst", ItemsDiscovered = 1200, ItemsMoved = 900 });
            laptop.obraroTrackPSTs.Add(new OBRARO_PST_Track { Path = @"D:\old.pst", ItemsDiscovered = 10 });
            var desk = new OBRARO_PST_Track_List();
            desk.obraroTrackPSTs.Add(new OBRARO_PST_Track { Name = "no path", ItemsMoved = 7 });
            File.WriteAllText(Path.Combine(folder, "laptop.xml"), xmlTasks.SerializeObject(laptop));
            File.WriteAllText(Path.Combine(folder, "desk.xml"), xmlTasks.SerializeObject(desk));
            // Its root is not a tracking list, so it must add no row: three archives plus the
            // header make the four rows expected below.
            File.WriteAllText(Path.Combine(folder, "settings.xml"), "<settings><Path>other.pst</Path></settings>");
            string report = Path.Combine(folder, "report.xlsx");

            Assert.Equal(0, Program.Main(new[] { folder, report }));

            using var workbook = new XLWorkbook(report);
            var sheet = workbook.Worksheet(1);
            Assert.Equal(new[] { "Path", "Name", "ItemsToGo", "SizeModifiedHash" },
                new[] { 1, 2, 13, 37 }.Select(column => sheet.Cell(1, column).GetString()));
            Assert.Equal(37, sheet.LastColumnUsed().ColumnNumber());
            Assert.Equal(4, sheet.LastRowUsed().RowNumber());
            // Rows 2 to 4 are keyed by their Path cell, so the order in which Main writes files or
            // records does not matter; a repeated path would make ToDictionary throw.
            var itemsToGo = Enumerable.Range(2, 3).ToDictionary(row => sheet.Cell(row, 1).GetString(), row => sheet.Cell(row, 13).GetDouble());
            Assert.Equal(300, itemsToGo[@"C:\Users\jdoe\archive.pst"]);
            Assert.Equal(10, itemsToGo[@"D:\old.pst"]);
            // The record without a Path shows as an empty cell, and 0 discovered minus 7 moved
            // gives -7, as 1200 - 900 gives 300 above.
            Assert.Equal(-7, itemsToGo[""]);
        }

        [Fact]
        public void Main_WithoutBothArguments_WritesNoWorkbook()
        {
            string report = Path.Combine(Directory.CreateTempSubdirectory().FullName, "report.xlsx");

            Assert.Equal(1, Program.Main(new[] { report }));
            Assert.False(File.Exists(report));
        }
    }
}
