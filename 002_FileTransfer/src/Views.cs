using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace QuaroNor.Console.ExportToExcel
{
    public static class GridExportExtensions
    {
        /// <summary>
        /// Saves the view's visible columns and rows to a CSV file the user chooses, which a
        /// spreadsheet program opens.
        /// </summary>
        public static void ExportGridforExcel(this GridView view)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = "csv" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                GridColumn[] columns = view.Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex).ToArray();
                StringBuilder text = new StringBuilder();
                text.AppendLine(string.Join(";", columns.Select(column => Cell(column.Caption))));
                for (int row = 0; row < view.RowCount; row++)
                    text.AppendLine(string.Join(";", columns.Select(column => Cell(view.GetRowCellValue(row, column)))));
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
        }

        private static string Cell(object value)
        {
            return "\"" + Convert.ToString(value).Replace("\"", "\"\"") + "\"";
        }
    }
}

namespace QuaroNor.Console.Util
{
    public static class RepositoryExtensions
    {
        private static readonly Regex Interval = new Regex(@"^(\d+) (second|minute)");

        /// <summary>
        /// The seconds of a refresh choice such as "30 seconds" or "2 minutes", given as the text
        /// or as the editor holding it; any other choice ("No refresh") gives 0.
        /// </summary>
        public static int AsRepositoryRefreshTime(this object editValue)
        {
            ComboBoxEdit editor = editValue as ComboBoxEdit;
            Match match = Interval.Match(Convert.ToString(editor != null ? editor.EditValue : editValue));
            return match.Success ? int.Parse(match.Groups[1].Value) * (match.Groups[2].Value == "minute" ? 60 : 1) : 0;
        }

        /// <summary>
        /// Keeps the item's value among the given values: any other value becomes the first one.
        /// </summary>
        public static void SetEditValueBounds(this BarEditItem item, object bounds)
        {
            IList values = (IList)bounds;
            if (!values.Contains(item.EditValue))
                item.EditValue = values[0];
        }
    }

    public static class IPAddress
    {
        /// <summary>
        /// Addresses are equal when their text is, ignoring case and surrounding blanks.
        /// </summary>
        public static bool AreEqual(string a, string b)
        {
            return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
