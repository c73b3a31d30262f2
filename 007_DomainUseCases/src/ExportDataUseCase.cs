/*
 * Writes tabular data to a CSV or HTML file, chosen by the path's extension. Typed lists are first
 * flattened into a DataTable whose string columns are limited to the given properties. A fresh CSV
 * or HTML builder from the injected factories turns the tables into lines, and SaveToFile writes
 * them one per line through the injected writer factory. Failures and unknown extensions are
 * logged and reported as false.
 */
using Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Domain.UseCases
{
    public class ExportDataUseCase : IExportDataUseCase
    {
        private ILogger _logger;
        private Func<string, TextWriter> _streamWriterCreator;
        private Func<ICreateCsvDocument> _createCsvDocumentCreator;
        private Func<ICreateHtmlDocument> _createHtmlDocumentCreator;

        public ExportDataUseCase(ILogger logger,
            Func<string, TextWriter> streamWriterCreator,
            Func<ICreateCsvDocument> createCsvDocumentCreator,
            Func<ICreateHtmlDocument> createHtmlDocumentCreator)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(streamWriterCreator, nameof(streamWriterCreator));
            ArgumentNullException.ThrowIfNull(createCsvDocumentCreator, $"{nameof(_createCsvDocumentCreator)}");
            ArgumentNullException.ThrowIfNull(createHtmlDocumentCreator, nameof(createHtmlDocumentCreator));
            _logger = logger;
            _streamWriterCreator = streamWriterCreator;
            _createCsvDocumentCreator = createCsvDocumentCreator;

            _createHtmlDocumentCreator = createHtmlDocumentCreator;
        }

        /// <summary>
        /// The logo is used only by the HTML branch.
        /// </summary>
        public bool PerformSave<T>(string filePath, string logo, IList<T> inputData, IEnumerable<PropertyInfo> properties)
        {
            return PerformSave(filePath, logo, ConvertObjectToDataTable(inputData, properties));
        }

        public bool PerformSave(string filePath, string logo, DataTableCollection dataTable)
        {
            try
            {
                _logger.Info("Executing PerformSave for path: " + filePath);
                // The match is exact and case-sensitive, so "report.CSV" or "report.htm" fall to
                // the default branch and return false without writing.
                switch (Path.GetExtension(filePath))
                {
                    case ".csv":
                        {
                            SaveToFile(filePath, (_createCsvDocumentCreator().PrepareCsvTable(dataTable)));
                            break;
                        }
                    case ".html":
                        {
                            SaveToFile(filePath, (_createHtmlDocumentCreator().PrepareHtmlTable(dataTable, logo)));
                            break;
                        }

                    default:
                        {
                            _logger.Error("FileType for save file is not selected");
                            return false;
                        }
                }
                _logger.Info("Completed PerformSave for path: " + filePath);

            }
            catch
            {
                _logger.Error("Cannot perform save data to file");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Each string becomes one line. The using block disposes the writer even when a write
        /// throws.
        /// </summary>
        private void SaveToFile(string filePath, List<string> input)
        {
            using (TextWriter textWriter = _streamWriterCreator(filePath))
            {
                foreach (string line in input)
                {
                    textWriter.WriteLine(line);
                }
            }
        }
        /// <summary>
        /// Columns follow the order of T's properties from TypeDescriptor, not the order of
        /// filteredProperties. Only names present in both are kept, and every column is typed as
        /// string. Null values become empty strings, and all other values go through
        /// Convert.ToString. The table is named after the list's runtime type, for example "List`1"
        /// for a List&lt;T&gt;.
        /// </summary>
        private DataTableCollection ConvertObjectToDataTable<T>(IList<T> input, IEnumerable<PropertyInfo> filteredProperties)
        {
            var properties = TypeDescriptor.GetProperties(typeof(T));
            using (var ds = new DataSet())
            {
                var table = ds.Tables.Add(input.GetType().Name);
                foreach (PropertyDescriptor prop in properties)
                {
                    // Matching is by name only, so a filtered property from another type with the
                    // same name still selects this column.
                    if (filteredProperties.Select(x => x.Name).Contains(prop.Name))
                    {
                        table.Columns.Add(prop.Name, typeof(string));
                    }
                }
                foreach (T item in input)
                {
                    var row = table.NewRow();
                    foreach (PropertyDescriptor prop in properties)
                    {

                        if (filteredProperties.Select(x => x.Name).Contains(prop.Name))
                        {
                            row[prop.Name] = prop.GetValue(item) == null ? "" : Convert.ToString(prop.GetValue(item));
                        }
                    }
                    table.Rows.Add(row);
                }
                return ds.Tables;
            }
        }
    }
}
