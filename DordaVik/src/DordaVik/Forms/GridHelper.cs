/*
 * Turns a JSON array of objects into a DataTable for grid binding, then relabels grid columns from
 * a field-to-caption dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 表格：JArray转DataTable，按字典换中文表头
    /// </summary>
    internal static class GridHelper
    {
        /// <summary>
        /// JArray转DataTable，类型不一致时按字符串逐行转换，行顺序与数组一致
        /// </summary>
        internal static DataTable toTable(JArray ja)
        {
            if (ja == null || ja.Count == 0) return new DataTable();
            try
            {
                // If Json.NET's own conversion throws, the catch below rebuilds the table with
                // every column typed as string.
                return ja.ToObject<DataTable>();
            }
            catch (Exception)
            {
                DataTable dt = new DataTable();
                foreach (JToken t in ja)
                {
                    // An element that is not an object still adds an empty row, so the row count
                    // always matches the array length.
                    JObject jo = t as JObject ?? new JObject();
                    // A column is added the first time its name appears, and rows added earlier
                    // hold DBNull in it.
                    foreach (JProperty p in jo.Properties())
                        if (!dt.Columns.Contains(p.Name)) dt.Columns.Add(p.Name, typeof(string));
                    DataRow dr = dt.NewRow();
                    // A nested object or array is stored as its JSON text.
                    foreach (JProperty p in jo.Properties()) dr[p.Name] = p.Value.ToString();
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }

        internal static void setHeaders(DataGridView dgv, Dictionary<string, string> dicHead)
        {
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                string h;
                // Columns are matched on DataPropertyName, the bound field name, and a column with
                // no dictionary entry keeps its header.
                if (dicHead.TryGetValue(c.DataPropertyName, out h)) c.HeaderText = h;
            }
        }
    }
}
