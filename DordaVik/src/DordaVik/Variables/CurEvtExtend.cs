namespace MileRen.Variables
{
    /// <summary>
    /// A struct, so changing a local copy never changes the stored original.
    /// </summary>
    public struct CurEvtExtend
    {
        public bool isOpenAnalysis; //是否开启事前事中审核
        public string centerMode; //医保使用的中心地址 0互联网 1专线
    }
}
