/*
 * Wraps the insurance center's identity and catalogue-download calls. Authenticate reads an
 * e-voucher through ECTokenReader or calls 1161, and either way returns a center-shaped reply with
 * infcode and output. Catalogue download takes two steps: DownDirecotry returns the query number
 * and file name, and SaveFile passes that reply into 9102 and writes the returned bytes under
 * YBDLOAD in the current directory. Requests are built by JsonHelper.setCenterInpar, which reads
 * Global state, so Global.inf, Global.user and Global.pat must be set first.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using DordaVik.Common;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保中心业务：身份认证、目录下载
    /// </summary>
    public class CenterBusiness
    {
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 身份认证：电子凭证（output.ecinfo）或社保卡（1161，output.cardinfo），成功时 outParam 为认证结果
        /// </summary>
        public int Authenticate(out string outParam)
        {
            // Certificate type 01 reads the device in scan mode, and on failure outParam already
            // holds the device error. The result is wrapped as {infcode:0, output:{ecinfo}}, so
            // callers can check it exactly like a 1161 reply.
            if (Global.pat.mdtrtcertType == "01")
            {
                if (ECTokenReader.readDevice("1", out JObject joEc, out outParam) != 0) return -1;
                JObject output = new JObject();
                output.Add("ecinfo", joEc);
                JObject jo = new JObject();
                jo.Add("infcode", 0);
                jo.Add("output", output);
                outParam = jo.ToString();
                return 0;
            }
            JObject joRtn = invoker.invokeCenterService("1161", JsonHelper.setCenterInpar("1161", new JObject()));
            // On failure outParam keeps the center's err_msg; on success it is replaced by the
            // whole reply.
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
            outParam = joRtn.ToString();
            return 0;
        }

        /// <summary>
        /// 目录下载：中心返回文件查询号与文件名（output.file_qury_no、output.filename）
        /// </summary>
        public JObject DownDirecotry(string funNO, string inParam)
        {
            return invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, inParam));
        }

        /// <summary>
        /// 按目录下载结果取文件（9102），存于 YBDLOAD 下，返回 {errorCode, errorMessage, filePath}
        /// </summary>
        public JObject SaveFile(JObject joCenterRtn, string inParam)
        {
            JObject joRtn = new JObject();
            string fileName = JsonHelper.getDestValue(joCenterRtn, "output.filename");
            try
            {
                JObject fsDownloadIn = new JObject();
                fsDownloadIn.Add("file_qury_no", JsonHelper.getDestValue(joCenterRtn, "output.file_qury_no"));
                fsDownloadIn.Add("filename", fileName);
                fsDownloadIn.Add("fixmedins_code", Global.inf.hospitalNO);
                JObject input = new JObject();
                input.Add("fsDownloadIn", fsDownloadIn);
                WebClient wc = new WebClient();
                wc.Headers.Add("Content-Type", "application/json");
                // The body is read as raw bytes because on success it is the file itself, not
                // JSON.
                byte[] file = wc.UploadData(Global.inf.centerURL, Encoding.UTF8.GetBytes(JsonHelper.setCenterInpar("9102", input)));
                // A JSON content type means the center sent an error reply instead of the file; a
                // missing header is treated as a file.
                if ((wc.ResponseHeaders["Content-Type"] ?? "").Contains("json"))
                {
                    JsonHelper.parseCenterRtnValue(JObject.Parse(Encoding.UTF8.GetString(file)), out string errMsg);
                    return JsonHelper.setExceptionJson(-1, "9102文件下载", errMsg);
                }
                string folder = Environment.CurrentDirectory + "\\YBDLOAD";
                Directory.CreateDirectory(folder);
                // WriteAllBytes overwrites an existing file with the same name.
                string filePath = folder + "\\" + fileName;
                File.WriteAllBytes(filePath, file);
                joRtn.Add("errorCode", 0);
                joRtn.Add("errorMessage", "成功");
                joRtn.Add("filePath", filePath);
                return joRtn;
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "9102文件下载", ex.Message);
            }
            finally
            {
                // Runs on every outcome; fileName is read before the try, so it can be logged even
                // when the download throws.
                Global.writeLog("CenterBusiness.SaveFile", inParam, fileName);
            }
        }
    }
}
