// 替身：FastReport 报表组件（商业组件，NuGet 不提供）。
// 只含 DesignForm、DesignForm.Designer.cs 与 PrintPrepare 用到的成员，朴素实现：
// Report 保存模板 XML 与注册的数据，Save 写出模板；
// DesignerControl 显示模板与数据源，“保存”触发 Config.DesignerSettings.CustomSaveReport。不做报表渲染。
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FastReport
{
    public class Report
    {
        public string Template = "";
        public DataSet Data = new DataSet();
        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>
        /// Keeps the text as given, with null stored as empty, whereas FastReport parses it as
        /// report XML.
        /// </summary>
        public void LoadFromString(string template)
        {
            Template = template ?? "";
        }

        public void RegisterData(DataTable table, string name)
        {
            DataTable t = table.Copy();
            t.TableName = name;
            if (Data.Tables.Contains(name)) Data.Tables.Remove(name);
            Data.Tables.Add(t);
        }

        /// <summary>
        /// Writes a UTF-8 byte-order mark followed by the stored text, whereas FastReport
        /// serializes the report's objects to XML.
        /// </summary>
        public void Save(Stream stream)
        {
            byte[] bytes = new UTF8Encoding(true).GetPreamble();
            stream.Write(bytes, 0, bytes.Length);
            bytes = Encoding.UTF8.GetBytes(Template);
            stream.Write(bytes, 0, bytes.Length);
        }

        // 替身不渲染报表
        public void Prepare()
        {
        }
    }

    public class PrintSettings
    {
        public string Printer { get; set; } = "";
    }
}

namespace FastReport.Utils
{
    public enum UIStyle
    {
        Office2013
    }

    public static class Config
    {
        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();
    }

    public class DesignerSettings
    {
        public event FastReport.Design.OpenSaveDialogEventHandler CustomSaveDialog;
        public event FastReport.Design.OpenSaveReportEventHandler CustomSaveReport;

        internal void Save(object sender, Report report)
        {
            FastReport.Design.OpenSaveDialogEventArgs d = new FastReport.Design.OpenSaveDialogEventArgs();
            CustomSaveDialog?.Invoke(sender, d);
            CustomSaveReport?.Invoke(sender, new FastReport.Design.OpenSaveReportEventArgs(report, d.FileName));
        }
    }
}

namespace FastReport.Design
{
    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);
    public delegate void OpenSaveReportEventHandler(object sender, OpenSaveReportEventArgs e);

    public class OpenSaveDialogEventArgs : EventArgs
    {
        public string FileName { get; set; } = "";
    }

    public class OpenSaveReportEventArgs : EventArgs
    {
        public OpenSaveReportEventArgs(Report report, string fileName)
        {
            Report = report;
            FileName = fileName;
        }
        public Report Report { get; }
        public string FileName { get; }
    }
}

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Shows the template as plain text and the tables with their columns as a tree, in place of
    /// FastReport's visual designer.
    /// </summary>
    public class DesignerControl : UserControl, ISupportInitialize
    {
        private TreeView tvData = new TreeView();
        private TextBox txtTemplate = new TextBox();
        private Button btnSave = new Button();
        private Report report;

        public bool AskSave { get; set; }
        public string LayoutState { get; set; }
        public FastReport.Utils.UIStyle UIStyle { get; set; }
        public float Zoom { get; set; }

        public Report Report
        {
            get { return report; }
            set { report = value; RefreshLayout(); }
        }

        public DesignerControl()
        {
            btnSave.Text = "保存";
            btnSave.Name = "btnSave";
            btnSave.Dock = DockStyle.Top;
            btnSave.Click += (s, e) =>
            {
                if (report == null) return;
                report.LoadFromString(txtTemplate.Text);
                FastReport.Utils.Config.DesignerSettings.Save(this, report);
            };
            tvData.Dock = DockStyle.Left;
            tvData.Width = 200;
            txtTemplate.Multiline = true;
            txtTemplate.ScrollBars = ScrollBars.Both;
            txtTemplate.Dock = DockStyle.Fill;
            Controls.Add(txtTemplate);
            Controls.Add(tvData);
            Controls.Add(btnSave);
        }

        public void RefreshLayout()
        {
            tvData.Nodes.Clear();
            txtTemplate.Text = report == null ? "" : report.Template;
            if (report == null) return;
            foreach (DataTable t in report.Data.Tables)
            {
                TreeNode n = tvData.Nodes.Add(t.TableName);
                foreach (DataColumn c in t.Columns) n.Nodes.Add(c.ColumnName);
            }
            tvData.ExpandAll();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
