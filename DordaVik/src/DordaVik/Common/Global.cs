/*
 * Holds the plugin's shared static state between host calls and writes the log. writeLog opens
 * INSUConfigure.ini under curEvt.path on every call to find the log folder, so curEvt must be set
 * before anything logs.
 */
using DordaVik.Variables;
using FileInfoClass;
using Ini;

namespace DordaVik.Common
{
    /// <summary>
    /// 插件在宿主各次调用之间的状态
    /// </summary>
    public static class Global
    {
        public static currentEnvironment curEvt; //当前环境
        public static User user; //操作员
        public static Patients pat; //当前患者
        public static InterfaceInfo inf; //接口信息
        public static IrisConfigue hisConfig; //HIS服务
        public static IrisConfigue insuConfig; //医保平台服务
        public static string businessType; //业务类型
        public static Settlements Set; //结算信息

        /// <summary>
        /// 写日志，目录取配置文件[LOG]path
        /// </summary>
        /// <param name="content"></param>
        public static void writeLog(string content)
        {
            IniFile cfg = new IniFile(curEvt.path + "\\INSUConfigure.ini");
            new FileClass().WriteLogFile(cfg.IniReadLogPath(), content);
        }

        public static void writeLog(string title, string inParam, string outParam)
        {
            writeLog(title + " 入参：" + inParam + " 出参：" + outParam);
        }
    }
}
