/*
 * Declares the insurance business entry points: each takes one string parameter and returns a
 * string.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik
{
    interface IInsuBusiness
    {
        string Init(string InParam);
        string GetPatientInfo(string InParam);
        string Register(string InParam);
        string FeeUpload(string InParam);
        string Settlement(string InParam);
        string AgentFun(string InParam);
        string PlatformDirectConnect(string InParam);
    }
}
