/*
 * Runs as a console demo in which one workbook object takes a spanned title, a header row, two
 * data rows and a typed DataTable, and then hands its bytes to a file. The workbook exists only
 * inside the using block. The read-back starts after that block ends, so it opens a file that was
 * fully written first.
 */
using galnevex.ExcelManager;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ExcelManager.Example
{
    // Builds a small workbook with PrettyXLSX, writes it to the path given and reads it back.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument, the file lands as out.xlsx in the current directory.
            string path = args.Length > 0 ? args[0] : "out.xlsx";

            var produtos = new DataTable("Produtos");
            produtos.Columns.Add("Produto", typeof(string));
            produtos.Columns.Add("Stock", typeof(int));
            // Rows.Add fills columns in declaration order, so "Caneta" goes to Produto and 120 to
            // Stock.
            produtos.Rows.Add("Caneta", 120);
            produtos.Rows.Add("Caderno", 45);

            using (var excel = new PrettyXLSX())
            {
                excel.CreatSingleShet("Relatório");
                excel.SetCellValueWithSpan(1, 1, "Vendas do mês", 1, 3, NamedCellStyle.Title);
                excel.AddRow(new[]
                {
                    new PrettyXLSX.Cell("Cliente", 1, ExcelColorIndex.Grey25Percent, HorizontalAlignment.Center, 11, true),
                    new PrettyXLSX.Cell("Total", 1, ExcelColorIndex.Grey25Percent, HorizontalAlignment.Center, 11, true),
                }, 10, 0);
                excel.AddRow(new[]
                {
                    new PrettyXLSX.Cell("Ana", 1, ExcelColorIndex.Automatic, HorizontalAlignment.Left),
                    new PrettyXLSX.Cell("1250.5", 1, ExcelColorIndex.Automatic, HorizontalAlignment.Right, false, true),
                }, 10, 0);
                excel.AddRow(new[]
                {
                    new PrettyXLSX.Cell("Rui", 1, ExcelColorIndex.Automatic, HorizontalAlignment.Left),
                    new PrettyXLSX.Cell("980", 1, ExcelColorIndex.Automatic, HorizontalAlignment.Right, false, true),
                }, 10, 0);
                var tabela = excel.AddTable(produtos, 6, 1, TableStyleType.Medium2);
                excel.AutoSizeColumns();
                // AsByteArray is called while the workbook is still open, before disposal.
                File.WriteAllBytes(path, excel.AsByteArray());
                Console.WriteLine($"Tabela em {tabela.StartRowIndex},{tabela.StartColumnIndex} até {tabela.EndRowIndex},{tabela.EndColumnIndex}");
            }

            var lida = Extensions.ExportFirstSheetToDataTable(path, useHeaderRow: false);
            Console.WriteLine($"{path}: folha '{lida.TableName}'");
            foreach (DataRow row in lida.Rows)
                Console.WriteLine(string.Join(" | ", row.ItemArray.Select(v => v?.ToString())));
        }
    }
}
