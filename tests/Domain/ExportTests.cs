/*
 * Tests ExportDataUseCase writing rows to CSV and HTML files in a temporary directory that Dispose
 * deletes. xUnit makes a new class instance for each test, so each test gets its own directory.
 * The properties in _shown define the columns, so Hidden is never exported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Xunit;

namespace Tests.Domain
{
    public class ExportTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("domain-export").FullName;
        // As UseCasesModule builds it.
        private readonly ExportDataUseCase _useCase = new(new NullLogger(), path => new StreamWriter(path), () => new CreateCsvDocument(), () => new CreateHtmlDocument());
        /// <summary>
        /// The rows contain a comma, quotes, HTML markup and a null to exercise escaping; Hidden
        /// holds "x" so the tests can check that it is left out.
        /// </summary>
        private readonly List<Row> _rows = new() { new Row { Name = "Temp, max", Value = "70 \"C\"", Hidden = "x" }, new Row { Name = "<b>", Value = null } };
        private readonly IEnumerable<System.Reflection.PropertyInfo> _shown = typeof(Row).GetProperties().Where(p => p.Name != nameof(Row.Hidden));

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void RowsAreSavedAsCsv()
        {
            var path = Path.Combine(_dir, "smart.csv");

            Assert.True(_useCase.PerformSave(path, "", _rows, _shown));

            // Expected CSV: the value containing a comma is quoted, inner quotes are doubled,
            // "<b>" is written unchanged and null becomes an empty field.
            Assert.Equal(new[] { "Name,Value", "\"Temp, max\",\"70 \"\"C\"\"\"", "<b>," }, File.ReadAllLines(path));
        }

        [Fact]
        public void RowsAreSavedAsAnHtmlPageWithTheLogo()
        {
            var path = Path.Combine(_dir, "smart.html");

            Assert.True(_useCase.PerformSave(path, "logo.png", _rows, _shown));

            var html = File.ReadAllText(path);
            Assert.Contains("<img src=\"logo.png\"", html);
            Assert.Contains("<tr><th>Name</th><th>Value</th></tr>", html);
            // Quotes are expected to be escaped as &quot; in HTML.
            Assert.Contains("<tr><td>Temp, max</td><td>70 &quot;C&quot;</td></tr>", html);
            // Markup is expected as &lt;b&gt;, and the null value as an empty cell.
            Assert.Contains("<tr><td>&lt;b&gt;</td><td></td></tr>", html);
            Assert.DoesNotContain(">x<", html);
        }

        [Fact]
        public void AnUnknownFileTypeIsNotSaved()
        {
            // The upper-case ".CSV" extension is expected to be refused.
            Assert.False(_useCase.PerformSave(Path.Combine(_dir, "smart.CSV"), "", _rows, _shown));
            // A path inside a directory that does not exist is expected to return false rather
            // than throw, and neither call may leave a file behind.
            Assert.False(_useCase.PerformSave(Path.Combine(_dir, "missing", "smart.csv"), "", _rows, _shown));
            Assert.Empty(Directory.GetFiles(_dir));
        }

        public class Row
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Hidden { get; set; }
        }
    }
}
