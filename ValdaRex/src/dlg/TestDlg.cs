/*
 * Holds only the designer layout: an empty titled form with no controls or handlers.
 */
using System.Windows.Forms;

namespace ValdaRex.dlg
{
    /// <summary>
    /// 测点类型窗体(插件加载时只创建, 不显示)
    /// </summary>
    public partial class TestDlg : Form
    {
        public TestDlg()
        {
            InitializeComponent();
        }
    }
}
