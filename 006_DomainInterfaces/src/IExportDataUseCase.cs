/*
 * Saves data with a logo to a file path, either from a typed list plus the reflected properties to
 * export or from ready DataTables; both overloads return a success flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Domain.Interfaces
{
    public interface IExportDataUseCase
    {
        bool PerformSave<T>(string filePath, string logo, IList<T> inputData, IEnumerable<PropertyInfo> properties);
        bool PerformSave(string filePath, string logo, DataTableCollection dataTable);
    }
}
