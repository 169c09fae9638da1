/*
 * Builds an Excel report from one tracking XML file, or from every .xml file directly inside a
 * folder. Main reads each file's text, passes it to XML_Tasks to rebuild an OBRARO_PST_Track_List,
 * and writes one worksheet row per track under a header row of OBRARO_PST_Track property names.
 * The Excel objects live in static fields for the whole run, and at the end the workbook is saved
 * and closed and the application quits.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace PST_Migrator_Tracking_File_Reporter
{
    class Program
    {
        #region MS Excel Tasks
        private static Microsoft.Office.Interop.Excel.Application excelApp;
        private static Microsoft.Office.Interop.Excel.Workbook excelWorkbook;
        private static Microsoft.Office.Interop.Excel._Worksheet excelSheet;
        #endregion

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: PST_Migrator_Tracking_File_Reporter <tracking file or folder> <report.xlsx>");
                return 1;
            }
            // A folder is searched only at its top level; any other argument is treated as a
            // single file path.
            string[] files = Directory.Exists(args[0]) ? Directory.GetFiles(args[0], "*.xml") : new[] { args[0] };
            // GetProperties returns properties in no guaranteed order, so sorting by MetadataToken
            // fixes the column order. The same array drives the header and every data row, so each
            // value lands under its own name.
            var properties = typeof(OBRARO_PST_Track).GetProperties().OrderBy(p => p.MetadataToken).ToArray();
            excelApp = new Application();
            excelWorkbook = excelApp.Workbooks.Add();
            excelSheet = (_Worksheet)excelWorkbook.ActiveSheet;
            for (int column = 1; column <= properties.Length; column++)
            {
                // Excel cells are 1-based, hence column - 1 to index the array; row 1 holds the
                // header.
                excelSheet.Cells[1, column] = properties[column - 1].Name;
            }
            int row = 1, filesRead = 0;
            XML_Tasks xmlTasks = new XML_Tasks();
            foreach (string file in files)
            {
                OBRARO_PST_Track_List trackList;
                try
                {
                    trackList = xmlTasks.DeSerializeLAEPSTTracking(File.ReadAllText(file));
                }
                catch (InvalidOperationException)
                {
                    Console.WriteLine("Skipped, not a tracking file: " + file);
                    continue;
                }
                filesRead++;
                foreach (OBRARO_PST_Track track in trackList.obraroTrackPSTs)
                {
                    // Row 1 is the header, so the first track goes to row 2; after 3 tracks row is
                    // 4, and the summary reports row - 1, which is 3.
                    row++;
                    for (int column = 1; column <= properties.Length; column++)
                    {
                        excelSheet.Cells[row, column] = properties[column - 1].GetValue(track);
                    }
                }
            }
            // Resolved against the current directory so that Excel receives an absolute path.
            string report = Path.GetFullPath(args[1]);
            excelWorkbook.SaveAs(report);
            excelWorkbook.Close();
            excelApp.Quit();
            Console.WriteLine("Wrote " + (row - 1) + " archives from " + filesRead + " tracking files to " + report);
            return 0;
        }
    }
    class XML_Tasks
    {
        // Serialize XML
        #region XML_Serialization
        public string SerializeObject(object o)
        {
            // The serializer follows the runtime type of o, so an OBRARO_PST_Track_List produces
            // the shape that DeSerializeLAEPSTTracking reads.
            XmlSerializer ser = new XmlSerializer(o.GetType());
            var sw = new StringWriter();
            var writer = XmlWriter.Create(sw);
            ser.Serialize(writer, o);
            return sw.ToString();
        }
        #endregion

        // Deserialize XML
        #region XML_Deserialization
        public OBRARO_PST_Track_List DeSerializeLAEPSTTracking(string xml)
        {
            // The XML must have a OBRARO_PST_Track_List root; malformed or different input makes
            // Deserialize throw InvalidOperationException.
            XmlSerializer ser = new XmlSerializer(typeof(OBRARO_PST_Track_List));
            StringReader rdr = new StringReader(xml);
            OBRARO_PST_Track_List r = (OBRARO_PST_Track_List)ser.Deserialize(rdr);
            rdr.Close();
            return r;
        }
        #endregion

    }
}
