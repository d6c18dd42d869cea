namespace ValdaRex.webcall
{
    /// <summary>
    /// 网络线程的结果: Type 0 未注册, 1 未审核, 2 已审核, 负数为网络错误
    /// </summary>
    public class CustProceeObj
    {
        public int Type { get; set; }
        public string Msg { get; set; }
    }
}
