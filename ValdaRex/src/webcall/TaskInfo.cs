/*
 * Filled by MyNetProcess.SendPointTask and posted through WebApiCall.SubmitTaskInfo.
 */
namespace ValdaRex.webcall
{
    /// <summary>上传的图纸测点数</summary>
    public class TaskInfo
    {
        public string machine_code { get; set; }
        public string cad_name { get; set; }
        public string dwg_name { get; set; }
        public int point_count { get; set; }
    }
}
