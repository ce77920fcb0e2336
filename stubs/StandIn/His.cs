using Newtonsoft.Json.Linq;

namespace StandIn
{
    // HIS：{code, params, session}
    public partial class Server
    {
        private JObject His(JObject req)
        {
            JObject p = (JObject)req["params"]?[0] ?? new JObject();
            switch ((string)req["code"])
            {
                case "01040307": //保存报表模板
                    if (string.IsNullOrEmpty((string)p["templateID"])) return Fail("模板ID不能为空");
                    Templates[(string)p["templateID"]] = p["contentXML"];
                    return Ok(null);
                default:
                    return Fail("HIS 未知的服务代码：" + req["code"]);
            }
        }
    }
}
