/*
 * Loads a FastReport report from two JSON fields set beforehand. The template's contentXML becomes
 * the layout. Each table of the data JSON, read as a DataSet, is then registered under its own
 * name.
 */
using System.Data;
using Newtonsoft.Json.Linq;

namespace FastReportFrom
{
    /// <summary>
    /// 打印准备：载入模板并注册数据
    /// </summary>
    public class PrintPrepare
    {
        public JObject dataResultObj = null;
        public JObject reportTemplateDateObj = null;

        public FastReport.Report PrintPrepareParams(FastReport.Report report)
        {
            if (reportTemplateDateObj != null)
            {
                report.LoadFromString(reportTemplateDateObj["reportTemplate"]["contentXML"]?.ToString());
            }
            if (dataResultObj != null)
            {
                // Each property of dataResultObj must hold an array of row objects so that
                // ToObject<DataSet> can turn it into a table named after that property.
                DataSet ds = dataResultObj.ToObject<DataSet>();
                foreach (DataTable t in ds.Tables)
                {
                    report.RegisterData(t, t.TableName);
                }
            }
            return report;
        }
    }
}
