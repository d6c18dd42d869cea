/*
 * Reply envelope; MyNetProcess shows ResultMsg and treats a null reply as failure.
 */
namespace ValdaRex.webcall
{
    /// <summary>服务应答: ResultCode 为 0 表示成功</summary>
    public class ResultInfo
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; }
        public object ResultData { get; set; }
    }
}
