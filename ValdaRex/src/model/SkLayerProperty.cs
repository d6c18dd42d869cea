using System.Collections.Generic;

namespace ValdaRex.model
{
    /// <summary>
    /// 一种测点类型的图层配置: 图层名为 "$" + 块名, Cmd1 为序号命令, Cmd2 为自定义命令.
    /// </summary>
    public class SkLayerProperty
    {
        public string LayerName { get; set; }
        public string Cmd1 { get; set; } = "";
        public string Cmd2 { get; set; } = "";
        public string MeasurePointName { get; set; }
        /// <summary>Unique: it names the Excel sheet of the type.</summary>
        public string MeasurePointShortName { get; set; }
        public string NamePreStr { get; set; } = "";
        public int ColorValue { get; set; }
        public bool IsAllowFuZhuYuan { get; set; }
        public int PlaceMode { get; set; }
        /// <summary>Set once the block template holds this type's block.</summary>
        public bool IsPlaceBlock { get; set; }
        public List<MeasurePoint> measurePointLst = new List<MeasurePoint>();
    }
}
