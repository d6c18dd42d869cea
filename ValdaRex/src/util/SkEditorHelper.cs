/*
 * Prompt helpers that ask the active editor for keywords, integers and points on the command line.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ValdaRex.util
{
    public class SkEditorHelper
    {
        /// <summary>
        /// 从命令行读取选中选项
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="YesOrNo"></param>
        /// <returns></returns>
        public static PromptKeywordOptions GetSelectedKeyWord(string msg, string YesOrNo)
        {

            // Only builds the Yes/No options and shows no prompt. The caller passes them to
            // GetKeywords, and YesOrNo must be "Yes" or "No" to be a valid default.
            PromptKeywordOptions promptKeywordOptions = new PromptKeywordOptions("");
            promptKeywordOptions.Message = msg;
            promptKeywordOptions.Keywords.Add("Yes");
            promptKeywordOptions.Keywords.Add("No");
            promptKeywordOptions.Keywords.Default = YesOrNo;
            promptKeywordOptions.AllowNone = true;
            return promptKeywordOptions;

        }

       
        /// <summary>
        /// The default must be one of keys. Any status other than OK, such as a cancel, gives an
        /// empty string.
        /// </summary>
        public static string GetSelectedKeyWord(string msg, string defaultValue, params string []keys)
        {
            Editor ed = SkCadUtil.GetEditor();

            PromptKeywordOptions promptKeywordOptions = new PromptKeywordOptions("");
            promptKeywordOptions.Message = msg;

            foreach (string key in keys)
            {
                promptKeywordOptions.Keywords.Add(key);
            }
            promptKeywordOptions.Keywords.Default = defaultValue;
            promptKeywordOptions.AllowNone = true;
            PromptResult pr = ed.GetKeywords(promptKeywordOptions);
            if (pr.Status == PromptStatus.OK)
            {
                return pr.StringResult;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取指定开始序号的数值，-1表示取消
        /// </summary>
        /// <param name="propmsg">请输入测点开始序号：</param>
        /// <param name="defval"></param>
        /// <returns>-1表示取消</returns>
        public static int GetIntValue(string propmsg = "请输入测点开始序号：", int defval =1)
        {
            Editor ed = SkCadUtil.GetEditor(); 
            PromptIntegerOptions ent = new PromptIntegerOptions(propmsg);
            ent.DefaultValue = defval;
            PromptIntegerResult res = ed.GetInteger(ent);
            // A cancel gives -1, which can't be told apart from -1 typed by the user. Callers such
            // as ff treat any value below 1 as no input.
            if (res.Status == PromptStatus.OK)
            {
                return res.Value;
            }
            else
                return -1;
        }

        public static Point3d GetClickedPoint()
        {
            Editor ed = SkCadUtil.GetEditor();
            PromptPointOptions ent = new PromptPointOptions("\n请点击CAD中的点：");
            PromptPointResult res = ed.GetPoint(ent);
            // The point comes back in the current UCS. On cancel the origin is returned, which
            // looks the same as a real click at the origin.
            if (res.Status == PromptStatus.OK)
            {
                return res.Value;
            }
            else
                return Point3d.Origin ;
        }
    }

}
