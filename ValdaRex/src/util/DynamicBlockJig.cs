/*
 * Drags a block reference to a picked point during a jig. Sampler reads the cursor point and
 * reports whether it changed. Update moves the block and shifts the given attribute by the same
 * displacement, so the number keeps its offset from the block. The attribute is not the jig's
 * entity, so it must be moved separately.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.util
{
    /// <summary>
    /// 拖动测点块到插入点, 编号属性随块移动
    /// </summary>
    public class DynamicBlockJig : EntityJig
    {
        private readonly ObjectId layerId;
        private readonly AttributeReference attRef;
        private readonly string prompt;
        private Point3d curPoint;

        public DynamicBlockJig(ObjectId layerId, BlockReference bref, AttributeReference aref, string prompt) : base(bref)
        {
            this.layerId = layerId;
            this.attRef = aref;
            this.prompt = prompt;
            this.curPoint = bref.Position;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions opts = new JigPromptPointOptions(prompt)
            {
                UserInputControls = UserInputControls.Accept3dCoordinates
            };
            PromptPointResult res = prompts.AcquirePoint(opts);
            // Any non-OK input, such as Esc, cancels the whole drag.
            if (res.Status != PromptStatus.OK) return SamplerStatus.Cancel;
            // Returning NoChange for an unchanged point skips a redundant Update and redraw.
            if (res.Value == curPoint) return SamplerStatus.NoChange;
            curPoint = res.Value;
            return SamplerStatus.OK;
        }

        protected override bool Update()
        {
            BlockReference bref = (BlockReference)Entity;
            // The displacement is taken before Position is set; a block at (10,0) with the cursor
            // at (15,2) moves the attribute by (5,2).
            Vector3d move = curPoint - bref.Position;
            bref.Position = curPoint;
            if (attRef != null)
            {
                attRef.TransformBy(Matrix3d.Displacement(move));
            }
            return true;
        }
    }
}
