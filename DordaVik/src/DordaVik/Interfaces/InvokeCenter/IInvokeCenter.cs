namespace DordaVik.Helper
{
    /// <summary>
    /// Each call returns an int status and hands text back through ref strings. Because they are
    /// ref parameters, outputData and pErrMsg must be assigned variables before the call.
    /// DownloadFile has no error-message parameter.
    /// </summary>
    interface IInvokeCenter
    {
        /// <summary>
        /// 初始化 获取session信息
        /// </summary>
        /// <returns></returns>
        int Init(ref string pErrMsg);

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        int DownloadFile(string inputData, ref string outputData);

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        int UploadFile(string inputData, ref string outputData, ref string pErrMsg);

        /// <summary>
        /// 业务处理
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        int Business(string inputData, ref string outputData, ref string pErrMsg);

        /// <summary>
        /// 业务处理 含有更多参数
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="outputData"></param>
        /// <returns></returns>
        int BusinessExt(string inputData, ref string outputData, ref string pErrMsg);
    }
}
