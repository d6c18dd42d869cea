/*
 * Registration record of one machine; MyNetProcess.Run keeps it in PublicData.machineInfo and
 * reads run_flag to tell approved from pending.
 */
using System;

namespace ValdaRex.webcall
{
    /// <summary>注册信息: 机器码, 用户, CAD 版本和审核状态</summary>
    public class MachineInfo
    {
        public string machine_code { get; set; }
        public string user_name { get; set; }
        public string user_phone { get; set; }
        public string user_company { get; set; }
        public int mode_type { get; set; }
        public string cad_name { get; set; }
        public string plug_ver { get; set; }
        public DateTime reg_date { get; set; }
        public bool run_flag { get; set; }
    }
}
