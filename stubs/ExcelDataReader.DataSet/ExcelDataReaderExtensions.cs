// Stand-in for the ExcelDataReader.DataSet package, which no registry here serves.
// It holds only the members that galnevex.ExcelManager calls: AsDataSet and its two configurations.
// Every sheet becomes a DataTable named after the sheet; with UseHeaderRow the first row gives the
// column names; with UseColumnDataType a column takes the type that its values share, else object.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
        public bool UseColumnDataType { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration)
        {
            var ds = new DataSet();
            do
            {
                var tableConfiguration = configuration.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration();
                ds.Tables.Add(ReadSheet(reader, tableConfiguration.UseHeaderRow, configuration.UseColumnDataType));
            }
            while (reader.NextResult());
            return ds;
        }

        private static DataTable ReadSheet(IExcelDataReader reader, bool useHeaderRow, bool useColumnDataType)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                // IExcelDataReader.GetValues is not supported: read each field on its own.
                var values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; i++)
                    values[i] = reader.GetValue(i);
                rows.Add(values);
            }

            var table = new DataTable(reader.Name);
            object[] header = useHeaderRow && rows.Count > 0 ? rows[0] : null;
            var dataRows = header != null ? rows.Skip(1).ToList() : rows;

            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = header?[i]?.ToString();
                if (string.IsNullOrWhiteSpace(name) || table.Columns.Contains(name))
                    name = "Column" + i;

                var types = dataRows.Where(r => r[i] != null).Select(r => r[i].GetType()).Distinct().ToList();
                table.Columns.Add(name, useColumnDataType && types.Count == 1 ? types[0] : typeof(object));
            }

            foreach (var values in dataRows)
                table.Rows.Add(values.Select(v => v ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
