/*
 * A small key-driven window that nudges the number attribute of the selected measuring-point
 * blocks. ProcessCmdKey hands each key to ProcessKey, which maps the arrow keys to a displacement
 * of one scale unit and Esc to closing. MoveTexts applies that displacement to every attribute
 * with the point-number tag inside one transaction, then refreshes the screen. Each key press is
 * therefore committed as it happens.
 */
using System.Windows.Forms;
using ValdaRex.util;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.dlg
{
    /// <summary>
    /// 调整文字: 方向键移动所选测点的编号文字, Esc 结束
    /// </summary>
    public partial class AjustTextPosDlg : Form
    {
        /// <summary>
        /// Ids come from the caller; ids that are not block references are skipped when moving.
        /// </summary>
        private readonly ObjectId[] selectedIds;

        public AjustTextPosDlg(ObjectId[] ids)
        {
            InitializeComponent();
            selectedIds = ids;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true for handled keys stops the arrow keys from also moving focus;
            // unhandled keys fall through to the base.
            return ProcessKey((MKeys)keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        private bool ProcessKey(MKeys key)
        {
            // The step equals the drawing scale, so at scale 500 each key press moves the text 500
            // units.
            double step = PublicData.Pub_BiLi_Scale;
            Vector3d move;
            switch (key)
            {
                case MKeys.Esc:
                    // Esc only closes the window; moves that were already committed remain.
                    this.DialogResult = DialogResult.Cancel;
                    return true;
                case MKeys.Left: move = new Vector3d(-step, 0, 0); break;
                case MKeys.Right: move = new Vector3d(step, 0, 0); break;
                case MKeys.Up: move = new Vector3d(0, step, 0); break;
                case MKeys.Down: move = new Vector3d(0, -step, 0); break;
                default: return false;
            }
            MoveTexts(Matrix3d.Displacement(move));
            return true;
        }

        private void MoveTexts(Matrix3d mt)
        {
            Database db = SkCadUtil.GetWorkingDatabase();
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in selectedIds)
                {
                    BlockReference brf = trans.GetObject(id, OpenMode.ForRead) as BlockReference;
                    if (brf == null) continue;
                    foreach (ObjectId attId in brf.AttributeCollection)
                    {
                        AttributeReference attRef = trans.GetObject(attId, OpenMode.ForWrite) as AttributeReference;
                        // Only attributes tagged POINT_TEXT_NAME move; the block's other
                        // attributes stay where they are.
                        if (attRef != null && attRef.Tag == PublicData.POINT_TEXT_NAME)
                        {
                            attRef.TransformBy(mt);
                        }
                    }
                }
                trans.Commit();
            }
            SkCadUtil.GetEditor().UpdateScreen();
        }
    }
}
