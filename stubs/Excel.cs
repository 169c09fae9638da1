// Stand-in for Microsoft's Excel interop (Microsoft.Office.Interop.Excel): there is no Excel
// here, so a workbook keeps the values put in its cells and SaveAs writes them with ClosedXML.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Quit and Close do nothing here, whereas Excel's close the application and the workbook;
    /// cells can only be set, not read back.
    /// </summary>
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add()
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public object ActiveSheet { get; } = new _Worksheet();

        public void SaveAs(object Filename)
        {
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Sheet1");
                foreach (var cell in ((_Worksheet)ActiveSheet).Cells.Values)
                {
                    sheet.Cell(cell.Key.Row, cell.Key.Column).Value = XLCellValue.FromObject(cell.Value);
                }
                workbook.SaveAs((string)Filename);
            }
        }

        public void Close()
        {
        }
    }

    public class _Worksheet
    {
        public Range Cells { get; } = new Range();
    }

    public class Range
    {
        internal Dictionary<(int Row, int Column), object> Values = new Dictionary<(int Row, int Column), object>();

        public object this[object RowIndex, object ColumnIndex]
        {
            set { Values[((int)RowIndex, (int)ColumnIndex)] = value; }
        }
    }
}
