using System.IO;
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
    }
    class XML_Tasks
    {
        // Serialize XML
        #region XML_Serialization
        public string SerializeObject(object o)
        {
            // The serializer is built from the runtime type, so a derived object is written under
            // its own type.
            XmlSerializer xsSubmit = new XmlSerializer(o.GetType());
            var sw = new StringWriter();
            var writer = XmlWriter.Create(sw);
            xsSubmit.Serialize(writer, o);
            // The writer is never flushed or closed, so the text read back may be incomplete.
            var xml = sw.ToString();
            return xml;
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
