using System.Collections.Generic;
using System.Data;
using System.Linq;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// Writes each table as comma-separated lines: a header line of column names, then one line
    /// per row. Tables follow each other with an empty line between them.
    /// </summary>
    public class CreateCsvDocument : ICreateCsvDocument
    {
        private const string Separator = ",";

        public List<string> PrepareCsvTable(DataTableCollection dataTable)
        {
            var lines = new List<string>();
            foreach (DataTable table in dataTable)
            {
                if (lines.Count > 0)
                {
                    lines.Add(string.Empty);
                }

                lines.Add(string.Join(Separator, table.Columns.Cast<DataColumn>().Select(c => Escape(c.ColumnName))));
                foreach (DataRow row in table.Rows)
                {
                    lines.Add(string.Join(Separator, row.ItemArray.Select(v => Escape(v?.ToString() ?? string.Empty))));
                }
            }

            return lines;
        }

        /// <summary>
        /// A field holding the separator, a quote or a line break is quoted, with its quotes
        /// doubled, so it stays one field.
        /// </summary>
        private static string Escape(string value)
        {
            if (value.Contains(Separator) || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }

            return value;
        }
    }
}
