/*
 * Hosts the FastReport designer in a form for a report template that arrives as a JSON string, and
 * posts the edited template back to a remote service on save. The constructor parses the input and
 * keeps the template data and its templateID. Load hooks the designer's save events, has
 * PrintPrepare build the report from dataResultObj and the template data, and shows it in the
 * designer. A save serializes the report to XML text and sends it with the input's session through
 * RestClient to the dataURL endpoint. outstring starts as a success JSON and is replaced with
 * errorCode -1 when parsing or saving throws.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Text;
using HttpServices;
using System.IO;

namespace FastReportFrom
{
    public partial class DesignForm : Form
    {
        /// <summary>
        /// Report built in Load by PrintPrepare and handed to the designer; Load replaces the
        /// instance created there with the one PrintPrepare returns.
        /// </summary>
        FastReport.Report dReport=null;
        /// <summary>
        /// Kept after construction because SaveReport later reads session and params[0].dataURL
        /// from it.
        /// </summary>
        JObject inPutParamsObj = null;
        /// <summary>
        /// Copy of params[0].reportTemplateDate; its reportTemplate node supplies templateID and an
        /// optional printer name.
        /// </summary>
        JObject reportTemplateDateObj = null;
        /// <summary>
        /// Error result shared by the constructor and SaveReport. The constructor uses Add, and
        /// SaveReport's catch sets keys through the indexer, which overwrites existing keys instead
        /// of throwing.
        /// </summary>
        JObject jObject = new JObject();
        /// <summary>
        /// Read in Load and passed to PrintPrepare, so the caller must set it before the form is
        /// shown.
        /// </summary>
        public JObject dataResultObj = null;
        /// <summary>
        /// Default result the caller can read; it becomes the text of jObject when parsing or
        /// saving fails.
        /// </summary>
        public string outstring = "{\r\n" +
            "\"errorCode\": \"0\"," +
            "\r\n\"errorMessage\": \"成功\"\r\n}";
        /// <summary>
        /// Sent back as templateID with every saved template.
        /// </summary>
        private string templateID = "";
        

        public string reportTemplate = "";

        public DesignForm(string inParams)
        {
            try
            {
                InitializeComponent();
                // Expected input shape: {"session":...,
                // "params":[{"reportTemplateDate":{"reportTemplate":{"templateID":...}},
                // "dataURL":{...}}]}. A missing node throws and lands in the catch below.
                inPutParamsObj = JObject.Parse(inParams);
                var params_array = inPutParamsObj["params"];
                var paramsObj = params_array[0];
                reportTemplateDateObj = JObject.FromObject(paramsObj["reportTemplateDate"]);
                templateID = reportTemplateDateObj["reportTemplate"]["templateID"].ToString();
            }
            
            catch (Exception ex)
            {
                // The form is still constructed on failure; only the error is recorded and
                // outstring is updated.
                jObject.Add("errorCode", "-1");
                jObject.Add("errorMessage", ex.Message);
                outstring = jObject.ToString();                
            }

        }

        /// <summary>
        /// The handlers go on FastReport.Utils.Config.DesignerSettings, which is static and shared
        /// by every designer in the process. They are removed on FormClosed so that a later
        /// designer does not call into this closed form.
        /// </summary>
        [STAThread]
        private void WireupDesignerEvents()
        {
            FastReport.Utils.Config.DesignerSettings.CustomSaveDialog +=
              new FastReport.Design.OpenSaveDialogEventHandler(DesignerSettings_CustomSaveDialog);
            FastReport.Utils.Config.DesignerSettings.CustomSaveReport +=
              new FastReport.Design.OpenSaveReportEventHandler(DesignerSettings_CustomSaveReport);
            FormClosed += (s, e) =>
            {
                FastReport.Utils.Config.DesignerSettings.CustomSaveDialog -= DesignerSettings_CustomSaveDialog;
                FastReport.Utils.Config.DesignerSettings.CustomSaveReport -= DesignerSettings_CustomSaveReport;
            };

        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [STAThread]
        private void DesignForm_Load(object sender, EventArgs e)
        {
            WireupDesignerEvents();
            // PrintPrepare receives the data and the template and returns the report object to use
            // from now on.
            PrintPrepare printPrepare= new PrintPrepare();
            printPrepare.dataResultObj = dataResultObj;
            printPrepare.reportTemplateDateObj = reportTemplateDateObj;
            
                dReport = new FastReport.Report();
            dReport =printPrepare.PrintPrepareParams(dReport);

            //窗体加载的时候,不要忘记reload报表： 
            designerControl1.Report = dReport;
            designerControl1.RefreshLayout();
            // The printer key is optional. The ?. operator turns a missing key into null, which
            // IsNullOrEmpty treats like an empty name, so the default printer stays.
            if (!string.IsNullOrEmpty(reportTemplateDateObj["reportTemplate"]["printer"]?.ToString()))
            {
                dReport.PrintSettings.Printer = reportTemplateDateObj["reportTemplate"]["printer"].ToString();
            }
            
            // Prepare runs after the printer is chosen, so the prepared report uses that setting.
            dReport.Prepare();

        }

        //////////////////////////////////////////////////////////////////////////////////////
        //////////////////////////////////设计器事件//////////////////////////////////////////////
        /// <summary>
        /// 去除SaveAs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesignerSettings_CustomSaveDialog(object sender, FastReport.Design.OpenSaveDialogEventArgs e)
        {
            // Only clears the file name; the template content goes to the service in SaveReport,
            // not to a file.
            e.FileName = "";
        }

        /// <summary>
        /// 保存报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesignerSettings_CustomSaveReport(object sender, FastReport.Design.OpenSaveReportEventArgs e)
        {

            SaveReport(e.Report, e.FileName);
            
            

        }

        private void SaveReport(FastReport.Report report, string reportName)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Report.Save writes the template XML as UTF-8 bytes, which may begin with the
                // byte order mark EF BB BF.
                report.Save(memoryStream);
                byte[] byteArray = memoryStream.ToArray();
                string reportString = Encoding.UTF8.GetString(byteArray);
                byte[] preamble = { 0xEF, 0xBB, 0xBF };

                // Decoding with the mark present would leave U+FEFF at the start of contentXML. A
                // 1000-byte stream that starts with the mark is re-decoded from its last 997
                // bytes.
                if (byteArray[0] == preamble[0] && byteArray[1] == preamble[1] && byteArray[2] == preamble[2])
                {
                    int Length = byteArray.Length - preamble.Length;
                    byte[] destinationArray = new byte[Length];
                    Buffer.BlockCopy(byteArray, preamble.Length, destinationArray, 0, Length);
                    reportString = Encoding.UTF8.GetString(destinationArray);

                }
                try
                {
                    // Request body:
                    // {"params":[{"templateID":...,"contentXML":...}],"code":"01040307","session":...}.
                    // The session node is copied from the input as it is.
                    JObject jObject = new JObject();
                    JArray paramsArray = new JArray();
                    JObject paramsObj = new JObject();
                    paramsObj.Add("templateID", templateID);
                    paramsObj.Add("contentXML", reportString);
                    paramsArray.Add(paramsObj);
                    jObject.Add("params", paramsArray);
                    jObject.Add("code", "01040307");
                    jObject.Add("session", inPutParamsObj["session"]);
                    // Values come from the input's dataURL. An empty string in any of them makes
                    // HISHTTPServices fall back to the HIS section of the INI file.
                    var dataURLObj = inPutParamsObj["params"][0]["dataURL"];
                    string HISip = dataURLObj["dataIP"].ToString();
                    string HISurl = dataURLObj["urlAddress"].ToString();
                    string HISauthorization = dataURLObj["authorization"].ToString();

                    RestClient restClient = new RestClient();
                    string HISResult = restClient.HISHTTPServices(jObject.ToString(), HISip, HISurl, HISauthorization);
                    JObject jResult = JObject.Parse(HISResult);

                    // The reply must carry errorCode and errorMessage; only "0" counts as success.
                    string errorCode = jResult["errorCode"].ToString();
                    string errorMessage = jResult["errorMessage"].ToString();


                    if (errorCode != "0")
                    {
                        MessageBox.Show(errorMessage);
                    }
                    else
                    {
                        MessageBox.Show("保存成功");
                    }



                }
                catch (Exception ex)
                {
                    // Any failure while building, posting or parsing lands here. The try's local
                    // jObject is out of scope, so this writes the field and refreshes outstring.
                    jObject["errorCode"] = "-1";
                    jObject["errorMessage"] = ex.Message;
                    outstring = jObject.ToString();

                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
