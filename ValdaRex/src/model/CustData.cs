/*
 * Holds two scale values: the drawing scale and one unit's value.
 */
namespace ValdaRex.model
{
    /// <summary>随图纸保存的自定义数据(比例尺).</summary>
    public class CustData
    {
        public double BiLi_Scale { get; set; }
        public double One_Unit_Value { get; set; }
    }
}
