/*
 * Lets the user turn a block reference around a fixed point by moving the cursor. The EntityJig
 * base calls Sampler on each input to read an angle measured from basePoint. When Sampler reports
 * OK, Update copies that angle into the jigged block's Rotation, so the preview redraws.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ValdaRex.util
{
    /// <summary>
    /// 绕基点旋转测点块, 用于倾斜和裂缝类测点的方向
    /// </summary>
    public class RotaryBlockJig : EntityJig
    {
        private readonly ObjectId layerId;
        private readonly AttributeReference attRef;
        private readonly string prompt;
        private readonly Point3d basePoint;
        private double angle;

        public RotaryBlockJig(ObjectId layerId, BlockReference bref, AttributeReference aref, string prompt, Point3d basePoint) : base(bref)
        {
            this.layerId = layerId;
            this.attRef = aref;
            this.prompt = prompt;
            this.basePoint = basePoint;
            // Starting from the block's current rotation means an input equal to it reports
            // NoChange and leaves the block as it was.
            this.angle = bref.Rotation;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptAngleOptions opts = new JigPromptAngleOptions(prompt)
            {
                BasePoint = basePoint,
                UseBasePoint = true
            };
            PromptDoubleResult res = prompts.AcquireAngle(opts);
            if (res.Status != PromptStatus.OK) return SamplerStatus.Cancel;
            if (res.Value == angle) return SamplerStatus.NoChange;
            angle = res.Value;
            return SamplerStatus.OK;
        }

        protected override bool Update()
        {
            ((BlockReference)Entity).Rotation = angle;
            return true;
        }
    }
}
