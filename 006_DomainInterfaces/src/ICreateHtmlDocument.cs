/*
 * Builds HTML text lines from a DataTableCollection, with a logo string passed alongside.
 */
using System.Collections.Generic;
using System.Data;

namespace Domain.Interfaces
{
    public interface ICreateHtmlDocument
    {
        List<string> PrepareHtmlTable(DataTableCollection dataTable, string logo);
    }
}
