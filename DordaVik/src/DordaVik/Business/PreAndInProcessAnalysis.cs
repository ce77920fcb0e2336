/*
 * Builds the 3101/3102 pre- and in-process review input from HIS order data text. The constructor
 * only stores the text. setPatientByHisBaseInfo parses it into joHis and joPatient and must
 * succeed before Get3101Inpar, because Get3101Inpar dereferences both fields.
 */
using System;
using DordaVik.Common;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 事前事中审核（3101/3102）入参：由HIS医嘱数据 {patient, encounter, diagnoses, orders} 组装
    /// </summary>
    public class PreAndInProcessAnalysis
    {
        private string hisData;
        private JObject joHis;
        private JObject joPatient;

        public PreAndInProcessAnalysis(string hisData)
        {
            this.hisData = hisData;
        }

        /// <summary>
        /// 取HIS患者基本信息
        /// </summary>
        public int setPatientByHisBaseInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                joHis = JObject.Parse(hisData);
                // A missing or non-object patient node gives null through as, which is reported as
                // -1 here rather than throwing later.
                joPatient = joHis["patient"] as JObject;
                if (joPatient == null)
                {
                    errMsg = "HIS医嘱数据中没有患者基本信息";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "解析HIS医嘱数据失败：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 组装3101/3102入参
        /// </summary>
        /// <param name="trig_scen">触发场景</param>
        public JObject Get3101Inpar(string trig_scen, Patients pat)
        {
            // The encounter and patient are deep copies, so the visit fields written below do not
            // alter joHis, and the method can be called again for another trigger scene. A missing
            // or non-object encounter starts empty.
            JObject encounter = joHis["encounter"] is JObject jo ? (JObject)jo.DeepClone() : new JObject();
            encounter["mdtrt_id"] = pat.mdtrtID;
            encounter["medins_id"] = Global.inf.hospitalNO;
            encounter["medins_admdvs"] = Global.inf.areaCode;
            encounter["med_type"] = pat.medType;
            encounter["insutype"] = pat.insuType;
            encounter["fsi_diagnose_dtos"] = joHis["diagnoses"] ?? new JArray();
            encounter["fsi_order_dtos"] = joHis["orders"] ?? new JArray();
            // Values from pat replace any same-named fields sent by the HIS.
            JObject patient = (JObject)joPatient.DeepClone();
            patient["patn_id"] = pat.psn_no;
            patient["poolarea"] = pat.insuplc_admdvs;
            patient["curr_mdtrt_id"] = pat.mdtrtID;
            patient["fsi_encounter_dtos"] = new JArray(encounter);
            JObject data = new JObject();
            data.Add("syscode", Global.inf.recivedSystem);
            data.Add("trig_scen", trig_scen);
            data.Add("patient_dtos", new JArray(patient));
            JObject inpar = new JObject();
            inpar.Add("data", data);
            return inpar;
        }
    }
}
