/*
 * Holds the plugin's process-wide static state, which commands and dialogs read and write
 * directly. Its core is Pub_AllLayerNameLst, built during static initialization: 39
 * measuring-point entries followed by the north-arrow and legend entries. LoadIniPara overrides
 * commands, prefixes and the helper-circle diameter from the INI file. LoadBlkTmpDatabase opens
 * the block template drawing and passes each block name to an operator built over the same list.
 */
using CalnoFen.model;
using GenLibEx.IniFile;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValdaRex.enums;
using ValdaRex.kevent;
using ValdaRex.model;
using ValdaRex.webcall;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ValdaRex.util
{
    /// <summary>
    /// 插件的全局数据: 测点图层表, 路径, 注册状态, 比例, INI 参数.
    /// </summary>
    public static class PublicData
    {
        public static readonly string PLUG_VER = "2.0";
        public static readonly string RegAdditionContent = "ValdaRex";
        /// <summary>测点块中编号属性的标记</summary>
        public static readonly string POINT_TEXT_NAME = "CDBH";
        public static readonly double TEXT_HEIGHT_INIT_VAL = 3.0;
        /// <summary>辅助圆直径的下限</summary>
        public static readonly double FUZHUYUAN_MIN_DIA = 2.0;
        /// <summary>注册审核通过后的联网激活次数</summary>
        public static readonly int JIHUO_COUNT = 30;

        /// <summary>
        /// Number of measuring-point types; indices 0 to 38 of the layer list are point layers, and
        /// loops stop at POINT_COUNT so the two trailing entries are skipped.
        /// </summary>
        public const int POINT_COUNT = 39;
        /// <summary>
        /// CreateLayerList appends the two non-point entries in exactly this order, which these
        /// indices depend on.
        /// </summary>
        public const int ZBZ_LIST_INDEX = POINT_COUNT;      //指北针
        public const int GZL_LIST_INDEX = POINT_COUNT + 1;  //图例层

        public static readonly string POINT_NO_PRE_STR_SECTION = "PointSetup";
        public static readonly string KEY_CUST_CMD = "CustCmd";
        public static readonly string KEY_NAME_PRE = "NamePre";
        public static readonly string KEY_FZY_VALUE = "FuZhuYuan";

        public static string Pub_Dll_Path = "";
        public static string Pub_Blk_Dwg_Path_File = "";
        /// <summary>
        /// Both paths are recomputed on each read, so they follow Pub_Dll_Path once it is set;
        /// while it is empty they are bare file names.
        /// </summary>
        public static string Pub_iniFullFileName { get { return Path.Combine(Pub_Dll_Path, "ValdaRex.ini"); } }
        private static string BinFileName { get { return Path.Combine(Pub_Dll_Path, "ValdaRex.dat"); } }

        public static bool Pub_Reg_State = true;
        public static bool Pub_Req_Jihuo = false;
        public static bool Init_Finished = false;
        public static bool IsHaveRegInfo = false;
        public static string Net_Err_Msg = "";
        public static string machine_code = "";
        public static MachineInfo machineInfo = null;
        /// <summary>
        /// Captured during static initialization, so it is the context of whichever thread first
        /// touches PublicData, and null if that thread has none.
        /// </summary>
        public static SynchronizationContext mainThreadSynContext = SynchronizationContext.Current;

        /// <summary>
        /// Text height, legend spacing and the arrow-key step all multiply by this scale, and
        /// dividing it by Pub_One_Unit_Value gives the block scale.
        /// </summary>
        public static double Pub_BiLi_Scale = 1.0;
        public static double Pub_One_Unit_Value = 1.0;
        public static double Pub_FuZhuXian_DbVal = 25;
        public static bool Pub_Is_KuangXuan = false;

        public static bool IsPopDlg = true;
        public static string LastPlacedBlkName = "";
        public static Dictionary<int, Form> documentSetupFormDic = new Dictionary<int, Form>();
        public static JcPublisher jcPublisher = new JcPublisher();
        public static Database tmpBlkDatabase = null;

        public static List<SkLayerProperty> Pub_AllLayerNameLst = CreateLayerList();

        /// <summary>
        /// names and pres are read by the same index, so both need at least POINT_COUNT items in
        /// matching order; each entry gets layer '$' plus its name and command number i + 1 as
        /// text.
        /// </summary>
        private static List<SkLayerProperty> CreateLayerList()
        {
            // 名称与 imageList1 的顺序一致, 编号前缀各不相同
            string[] names = {
                "围护顶部", "围护测斜", "土体测斜", "立柱桩", "支撑轴力", "坑外潜水", "坑内潜水", "外承压水", "内承压水", "分层沉降",
                "坑底回弹", "土压力", "水压力", "围檩内力", "桩身应力", "地墙应力", "立柱内力", "锚杆拉力", "土钉拉力", "围护裂缝",
                "地表", "建筑物", "构筑物", "煤气管线", "信息管线", "污水管线", "雨水管线", "上水管线", "电力管线", "天然气管线",
                "电话管线", "原水管线", "道路", "高架", "河堤", "电线杆", "建筑倾斜", "建筑裂缝", "地表裂缝" };
            string[] pres = {
                "WD", "CX", "TX", "LZ", "ZL", "SW", "KN", "CY", "NC", "FC",
                "HT", "TY", "SY", "WL", "ZS", "DQ", "LN", "MG", "TD", "WF",
                "DB", "JZ", "GZ", "MQ", "XX", "WS", "YS", "SS", "DL", "TRQ",
                "DH", "YSG", "DLU", "GJ", "HD", "DXG", "QX", "JF", "DF" };
            // The twelve colors repeat by i % 12; index 12 reuses kRed and index 38 gets index 2,
            // kGreen.
            ColorEnum[] colors = { ColorEnum.kRed, ColorEnum.kYellow, ColorEnum.kGreen, ColorEnum.kCyan, ColorEnum.kBlue, ColorEnum.kMagenta,
                ColorEnum.k32, ColorEnum.k54, ColorEnum.k106, ColorEnum.k144, ColorEnum.k213, ColorEnum.k243 };
            var lst = new List<SkLayerProperty>();
            for (int i = 0; i < POINT_COUNT; i++)
            {
                // Types ending in 倾斜 or 裂缝, such as 建筑倾斜 and 围护裂缝, are placed in rotary mode; all
                // others use normal mode.
                lst.Add(new SkLayerProperty
                {
                    LayerName = "$" + names[i],
                    Cmd1 = (i + 1).ToString(),
                    MeasurePointName = names[i] + "监测点",
                    MeasurePointShortName = names[i],
                    NamePreStr = pres[i],
                    ColorValue = (int)colors[i % colors.Length],
                    IsAllowFuZhuYuan = true,
                    PlaceMode = (int)(names[i].EndsWith("倾斜") || names[i].EndsWith("裂缝") ? MeasPointPlaceMode.ROTARY : MeasPointPlaceMode.NORMAL)
                });
            }
            // These trailing entries have no command, prefix or placement mode and land at
            // ZBZ_LIST_INDEX and GZL_LIST_INDEX.
            lst.Add(new SkLayerProperty { LayerName = "$指北针", MeasurePointName = "指北针", MeasurePointShortName = "指北针", ColorValue = (int)ColorEnum.kWhite });
            lst.Add(new SkLayerProperty { LayerName = "$图例", MeasurePointName = "图例", MeasurePointShortName = "图例", ColorValue = (int)ColorEnum.kWhite });
            return lst;
        }

        /// <summary>
        /// 读入测点块模板图纸, 标记模板中有块的图层项
        /// </summary>
        public static void LoadBlkTmpDatabase(string dwgPathFile)
        {
            // Disposes any template loaded earlier, so a reload replaces it rather than leaving a
            // second side database open.
            FreeTempResource();
            tmpBlkDatabase = new Database(false, true);
            tmpBlkDatabase.ReadDwgFile(dwgPathFile, FileShare.Read, true, "");
            MyBlockOperater blkOperater = new MyBlockOperater(Pub_AllLayerNameLst);
            using (Transaction trans = tmpBlkDatabase.TransactionManager.StartTransaction())
            {
                BlockTable bt = trans.GetObject(tmpBlkDatabase.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach (ObjectId id in bt)
                {
                    BlockTableRecord btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                    // Every block table record name, layout blocks included, goes to the operator
                    // built over the shared layer list.
                    blkOperater.IsExistBlkName(btr.Name);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 读取 INI 中保存的自定义命令, 编号前缀(逗号分隔, 按位置对应)和辅助圆直径
        /// </summary>
        public static void LoadIniPara()
        {
            GenIniFile gif = new GenIniFile(Pub_iniFullFileName);
            string custCmds = gif.IniReadValue(POINT_NO_PRE_STR_SECTION, KEY_CUST_CMD);
            if (custCmds != "")
            {
                string[] vals = custCmds.Split(',');
                // Items match entries by position, and items beyond the list are ignored; empty
                // items still overwrite, so 'a,,c' sets Cmd2 of entries 0, 1 and 2 to a, empty and
                // c.
                for (int i = 0; i < vals.Length && i < Pub_AllLayerNameLst.Count; i++)
                    Pub_AllLayerNameLst[i].Cmd2 = vals[i];
            }
            string namePres = gif.IniReadValue(POINT_NO_PRE_STR_SECTION, KEY_NAME_PRE);
            if (namePres != "")
            {
                string[] vals = namePres.Split(',');
                for (int i = 0; i < vals.Length && i < Pub_AllLayerNameLst.Count; i++)
                    if (vals[i] != "") Pub_AllLayerNameLst[i].NamePreStr = vals[i];
            }
            double fzy;
            // Unparsable or too small values keep the default of 25.
            if (IsVaildFuZhuYuan(gif.IniReadValue(POINT_NO_PRE_STR_SECTION, KEY_FZY_VALUE), out fzy))
                Pub_FuZhuXian_DbVal = fzy;
        }

        /// <summary>
        /// 辅助圆直径须为不小于 FUZHUYUAN_MIN_DIA 的数
        /// </summary>
        public static bool IsVaildFuZhuYuan(string strVal, out double val)
        {
            // Parses with the current culture; e.g. 1.5 parses but fails the minimum of 2.
            return double.TryParse(strVal, out val) && val >= FUZHUYUAN_MIN_DIA;
        }

        /// <summary>
        /// 读取激活次数, 文件不存在时为 0
        /// </summary>
        public static int ReadBinnaryFile()
        {
            // A missing file or one shorter than four bytes reads as 0; other I/O errors propagate
            // to the caller.
            if (!File.Exists(BinFileName)) return 0;
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(BinFileName)))
                {
                    return br.ReadInt32();
                }
            }
            catch (EndOfStreamException)
            {
                return 0;
            }
        }

        public static void WriteBinnaryFile(int val)
        {
            // File.Create truncates, so afterwards the file holds just the four bytes of val.
            using (BinaryWriter bw = new BinaryWriter(File.Create(BinFileName)))
            {
                bw.Write(val);
            }
        }

        /// <summary>
        /// 启动插件目录下的在线更新程序
        /// </summary>
        public static void StartProcess(string strPara, int nMode)
        {
            string exe = Path.Combine(Pub_Dll_Path, "Updater.exe");
            try
            {
                // The command line is strPara, a space, then nMode, so 'abc' with mode 1 gives
                // 'abc 1', with no quoting added.
                ProcessStartInfo psi = new ProcessStartInfo(exe, string.Format("{0} {1}", strPara, nMode))
                {
                    UseShellExecute = false,
                    WorkingDirectory = Pub_Dll_Path
                };
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                // A missing executable or a failed start is reported as a message instead of being
                // thrown.
                SkCadUtil.WriteMessageForSafe("在线更新程序启动失败:" + ex.Message + "\n");
            }
        }

        public static void FreeTempResource()
        {
            // Repeat calls do nothing; clearing the field lets later code tell that no template is
            // loaded.
            if (tmpBlkDatabase != null)
            {
                tmpBlkDatabase.Dispose();
                tmpBlkDatabase = null;
            }
        }
    }
}
