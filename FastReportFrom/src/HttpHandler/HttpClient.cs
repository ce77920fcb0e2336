/*
 * Sends JSON bodies by HTTP POST and returns the response body as text. HISHTTPServices takes ip,
 * url and authorization from its arguments, and each empty argument falls back to the HIS section
 * of the INI file. InsuPTHTTPServices always reads the InsuPT section and logs the request and the
 * response to the LOG path. Both delegate to Post on a fresh RestClient. Network and HTTP errors
 * are not caught here and reach the caller.
 */
using System;
using System.Management;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using HttpServices;
using Newtonsoft.Json.Linq;
using Ini;
using FileInfoClass;

namespace HttpServices
{
    public class RestClient
    {
        /// <summary>
        /// Used only for the request and response log in InsuPTHTTPServices; logPath is read again
        /// from the INI file on each call.
        /// </summary>
        private FileClass fileclass = new FileClass();
        private string logPath = "";

        public string HISHTTPServices(string data,string ip="", string url="", string authorization="")
        {
            IniFile ini = new IniFile();
            string hisip = ip;
            string hisurl = url;
            string hisauthorization = authorization;

            if (ip=="") {
                hisip = ini.IniReadValue("HIS", "ip");
            }
            if (url == "")
            {
                hisurl = ini.IniReadValue("HIS", "url");
            }
            if (authorization == "")
            {
                hisauthorization = ini.IniReadValue("HIS", "authorization");
            }
            // When hisurl occurs inside hisip it is dropped: ip "A/api" with url "api" posts to
            // "A/api/". An empty hisurl is always found, because IndexOf("") is 0, and stays
            // empty.
            if (hisip.IndexOf(hisurl)>-1) {
                hisurl = "";
            }

            RestClient restClient = new RestClient();
            
               string HISResult = restClient.Post(data, hisip, hisurl, hisauthorization);

                return HISResult;
           
        }

        public string InsuPTHTTPServices(string methodName,string data)
        {
            IniFile ini = new IniFile();
            logPath = ini.IniReadValue("LOG", "path");
            // Logged before the call; WriteLogFile adds its own date-time stamp in front of this
            // time of day.
            fileclass.WriteLogFile(logPath, System.DateTime.Now.TimeOfDay.ToString()+"-->"+ methodName + " in: " + data);
            string hisip = ini.IniReadValue("InsuPT", "ip");
            string hisurl = ini.IniReadValue("InsuPT", "url");
            string hisauthorization = ini.IniReadValue("InsuPT", "authorization");

            RestClient restClient = new RestClient();

            string Result = restClient.Post(data, hisip, hisurl, hisauthorization);
            // Logged only when Post returns; a thrown exception skips this line.
            fileclass.WriteLogFile(logPath, System.DateTime.Now.TimeOfDay.ToString()+"-->" + methodName + " out: " + Result);

            return Result;
        }

        /// <summary>
        /// Plain GET on hisip/uri with no headers; the body is read as UTF-8.
        /// </summary>
        public string Get(string hisip, string uri)
        {
            var url = string.Format("{0}/{1}", hisip, uri);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
            var result = sr.ReadToEnd();
            sr.Close();
            resp.Close();

            return result;

        }

        public string Post(string data,string hisip, string hisurl,string hisauthorization)
        {

            // The address is joined with one slash: ip "A" and url "b/c" give "A/b/c".
            var Url = string.Format("{0}/{1}", hisip, hisurl);

            // ServicePointManager settings are process-wide and affect every later request.
            // Certificates are accepted only when there are no SSL policy errors, and TLS 1.0 to
            // 1.2 are enabled.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url);

            // ContentLength must be the UTF-8 byte count, not the string length: "成功" has 2
            // characters but 6 bytes.
            byte[] formData = Encoding.GetEncoding("UTF-8").GetBytes(data);
            req.Method = "POST";
            req.ContentLength = formData.Length;
            req.ContentType = "application/json";

            // An empty string from the INI file passes this check and is sent as an empty header.
            if (hisauthorization!=null)
            {
                req.Headers.Add("Authorization", hisauthorization);
            }

            // At most one redirect is followed.
            req.MaximumAutomaticRedirections = 1;
            req.AllowAutoRedirect = true;
            Stream reqStream = req.GetRequestStream();
            reqStream.Write(formData, 0, formData.Length);
            reqStream.Close();

            // For error status codes GetResponse throws a WebException, which propagates to the
            // caller.
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
            var result = sr.ReadToEnd();
            sr.Close();
            resp.Close();
            
            return result;
        }


    }

}
