/*
 * Builds an HTML page as a list of text lines: a fixed head with charset and table styling, an
 * optional logo image, then one table element per DataTable with a header row of column names and
 * one row per DataRow, and finally the closing tags. A table with no rows still gets its table
 * element and header row.
 */
using System.Collections.Generic;
using System.Data;
using System.Net;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// Writes a complete HTML page: the logo image on top (when one is given), then one table per
    /// data table, its column names as the header row. All text is HTML-encoded.
    /// </summary>
    public class CreateHtmlDocument : ICreateHtmlDocument
    {
        public List<string> PrepareHtmlTable(DataTableCollection dataTable, string logo)
        {
            var lines = new List<string>
            {
                "<!DOCTYPE html>",
                "<html>",
                "<head>",
                "<meta charset=\"utf-8\">",
                "<style>table { border-collapse: collapse; margin-bottom: 16px; } th, td { border: 1px solid #999; padding: 4px 8px; text-align: left; }</style>",
                "</head>",
                "<body>"
            };

            // A null or empty logo gives no img element; otherwise the logo text is encoded and
            // goes into src.
            if (!string.IsNullOrEmpty(logo))
            {
                lines.Add($"<img src=\"{WebUtility.HtmlEncode(logo)}\" alt=\"\">");
            }

            foreach (DataTable table in dataTable)
            {
                lines.Add("<table>");
                // Each row is built into one string, so each table row is one entry of the list.
                var header = "<tr>";
                foreach (DataColumn column in table.Columns)
                {
                    header += $"<th>{WebUtility.HtmlEncode(column.ColumnName)}</th>";
                }
                lines.Add(header + "</tr>");

                foreach (DataRow row in table.Rows)
                {
                    var line = "<tr>";
                    foreach (var value in row.ItemArray)
                    {
                        // A null cell becomes an empty cell; DBNull.ToString also gives an empty
                        // string.
                        line += $"<td>{WebUtility.HtmlEncode(value?.ToString() ?? string.Empty)}</td>";
                    }
                    lines.Add(line + "</tr>");
                }
                lines.Add("</table>");
            }

            // The closing tags are added even when the collection holds no tables.
            lines.Add("</body>");
            lines.Add("</html>");
            return lines;
        }
    }
}
