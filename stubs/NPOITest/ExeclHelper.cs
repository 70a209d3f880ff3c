// Stand-in for the maker's Excel helper (which cannot be had): reads and writes .xlsx with NPOI.
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace NPOITest
{
    public static class ExeclHelper
    {
        /// <summary>读取工作表为 DataTable，单元格一律按文本读取</summary>
        public static DataTable ExcelToDataTable(string file, string sheetName, bool firstRowIsHeader)
        {
            var dt = new DataTable(sheetName);
            var formatter = new DataFormatter();
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook wb = WorkbookFactory.Create(fs);
                ISheet sheet = wb.GetSheet(sheetName) ?? throw new ArgumentException("工作表不存在：" + sheetName);
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                if (header == null) return dt;
                for (int c = 0; c < header.LastCellNum; c++)
                    dt.Columns.Add(firstRowIsHeader ? formatter.FormatCellValue(header.GetCell(c)) : "Column" + (c + 1));
                for (int r = firstRowIsHeader ? sheet.FirstRowNum + 1 : sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null) continue;
                    DataRow dr = dt.NewRow();
                    for (int c = 0; c < dt.Columns.Count; c++)
                        dr[c] = formatter.FormatCellValue(row.GetCell(c));
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>DataTable 导出为 xlsx：首行列名，其后各行；失败返回 false</summary>
        public static bool DataTableToExcel(DataTable dt, string sheetName, string file)
        {
            try
            {
                var wb = new XSSFWorkbook();
                ISheet sheet = wb.CreateSheet(sheetName);
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < dt.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        object v = dt.Rows[r][c];
                        if (v is DateTime t) row.CreateCell(c).SetCellValue(t.ToString("yyyy-MM-dd HH:mm:ss"));
                        else row.CreateCell(c).SetCellValue(v == DBNull.Value ? "" : Convert.ToString(v));
                    }
                }
                using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                    wb.Write(fs);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
