/*
 * Turns a DataTableCollection into a list of text lines for a CSV file.
 */
using System.Collections.Generic;
using System.Data;

namespace Domain.Interfaces
{
    public interface ICreateCsvDocument
    {
        List<string> PrepareCsvTable(DataTableCollection dataTable);
    }
}
