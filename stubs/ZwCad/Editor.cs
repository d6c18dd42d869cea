// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.EditorInput): prompts are answered
// from the host's console; "*Cancel*" or the end of input cancels any prompt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }
    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    [Flags]
    public enum UserInputControls { Accept3dCoordinates = 128, NoZeroResponseAccepted = 2, NoNegativeResponseAccepted = 4, NullResponseAccepted = 32, GovernedByOrthoMode = 2048 }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
        public string StringResult { get; internal set; }
        internal PromptResult(PromptStatus status, string s = "") { Status = status; StringResult = s; }
    }
    public class PromptIntegerResult : PromptResult
    {
        public int Value { get; internal set; }
        internal PromptIntegerResult(PromptStatus status, int value = 0) : base(status) { Value = value; }
    }
    public class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }
        internal PromptPointResult(PromptStatus status, Point3d value = default(Point3d)) : base(status) { Value = value; }
    }
    public class PromptDoubleResult : PromptResult
    {
        public double Value { get; internal set; }
        internal PromptDoubleResult(PromptStatus status, double value = 0) : base(status) { Value = value; }
    }
    public class PromptSelectionResult
    {
        public PromptStatus Status { get; internal set; }
        public SelectionSet Value { get; internal set; }
    }

    public class PromptOptions
    {
        public string Message { get; set; }
        public PromptOptions(string message) { Message = message; }
    }
    public class KeywordCollection : List<string>
    {
        public string Default { get; set; }
    }
    public class PromptKeywordOptions : PromptOptions
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AllowNone { get; set; }
        public PromptKeywordOptions(string message) : base(message) { }
    }
    public class PromptIntegerOptions : PromptOptions
    {
        public int DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
        public PromptIntegerOptions(string message) : base(message) { }
    }
    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }
    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }
    public class JigPromptPointOptions : PromptOptions
    {
        public UserInputControls UserInputControls { get; set; }
        public JigPromptPointOptions(string message) : base(message) { }
    }
    public class JigPromptAngleOptions : PromptOptions
    {
        public UserInputControls UserInputControls { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public JigPromptAngleOptions(string message) : base(message) { }
    }

    public class SelectedObject
    {
        public ObjectId ObjectId { get; private set; }
        internal SelectedObject(ObjectId id) { ObjectId = id; }
    }
    public class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public int Count { get { return ids.Count; } }
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public IEnumerator<SelectedObject> GetEnumerator() { return ids.Select(i => new SelectedObject(i)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>DXF filter list: code 0 entity type, 8 layer (wildcards, comma lists), -4 and/or/not groups.</summary>
    public class SelectionFilter
    {
        private readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] values) { this.values = values; }

        internal bool Matches(Entity e)
        {
            int i = 0;
            return Group(e, ref i, "and", null);
        }

        private bool Group(Entity e, ref int i, string op, string close)
        {
            var results = new List<bool>();
            while (i < values.Length)
            {
                TypedValue tv = values[i++];
                if (tv.TypeCode == -4)
                {
                    string s = ((string)tv.Value).Trim().ToLowerInvariant();
                    if (s.StartsWith("<")) results.Add(Group(e, ref i, s.Substring(1), s.Substring(1) + ">"));
                    else if (s == close) break;
                    continue;
                }
                results.Add(Test(e, tv));
            }
            // Only "or" and "not" are told apart here, and any other group such as "<xor" is read
            // as "and", while the CAD program treats xor as true when exactly one operand is true.
            if (op == "or") return results.Any(r => r);
            if (op == "not") return !results.All(r => r);
            return results.All(r => r);
        }

        private static bool Test(Entity e, TypedValue tv)
        {
            string v = Convert.ToString(tv.Value, CultureInfo.InvariantCulture);
            // Only group codes 0 and 8 are tested here, and every other code, such as 62 for
            // colour, matches any entity, while the CAD program applies those codes too.
            switch (tv.TypeCode)
            {
                case 0: return Wild(e.DxfName, v);
                case 8: return Wild(e.Layer, v);
                default: return true;
            }
        }

        /// <summary>
        /// Only * and ? are wildcards in this stub, whereas the CAD program's filter patterns also
        /// take others such as # and @ and bracketed character sets.
        /// </summary>
        private static bool Wild(string text, string patterns)
        {
            return patterns.Split(',').Any(p => Regex.IsMatch(text ?? "",
                "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
        }
    }

    /// <summary>Reads the jig's input: a point "x,y[,z]", or an angle in degrees (or a point giving the direction).</summary>
    public class JigPrompts
    {
        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            string s = Host.ReadInput(options.Message);
            if (s == null) return new PromptPointResult(PromptStatus.Cancel);
            Point3d p;
            return Editor.TryPoint(s, out p) ? new PromptPointResult(PromptStatus.OK, p) : new PromptPointResult(PromptStatus.Error);
        }

        /// <summary>
        /// UserInputControls and UseBasePoint are never read in this stub, so a zero or negative
        /// angle is accepted even when the flags ask the CAD program to reject it.
        /// </summary>
        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            string s = Host.ReadInput(options.Message);
            if (s == null) return new PromptDoubleResult(PromptStatus.Cancel);
            Point3d p;
            double d;
            if (Editor.TryPoint(s, out p))
                return new PromptDoubleResult(PromptStatus.OK, Math.Atan2(p.Y - options.BasePoint.Y, p.X - options.BasePoint.X));
            if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return new PromptDoubleResult(PromptStatus.OK, d * Math.PI / 180.0);
            return new PromptDoubleResult(PromptStatus.Error);
        }
    }

    public abstract class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
        protected internal abstract bool Update();
    }

    public abstract class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        protected Entity Entity { get; private set; }
    }

    public class Editor
    {
        private readonly Document doc;
        internal Editor(Document doc) { this.doc = doc; }

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message) { Host.Write(message); }
        public void WriteMessage(string format, params object[] args) { Host.Write(string.Format(format, args)); }
        /// <summary>
        /// Does nothing in this stub, while the CAD program's UpdateScreen redraws the display.
        /// </summary>
        public void UpdateScreen() { }

        public PromptSelectionResult GetSelection() { return GetSelection(new PromptSelectionOptions(), null); }

        /// <summary>Reads entity handles (hex, separated by spaces or commas); an empty line selects nothing.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            string s = Host.ReadInput((options.MessageForAdding ?? "\n选择对象") + ": ");
            if (s == null) return new PromptSelectionResult { Status = PromptStatus.Cancel };
            var ids = new List<ObjectId>();
            foreach (string tok in s.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                long h;
                if (!long.TryParse(tok, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) continue;
                var e = doc.Database.Lookup(h) as Entity;
                if (e != null && !e.IsErased && e.OwnerId == doc.Database.CurrentSpaceId && (filter == null || filter.Matches(e)) && !ids.Contains(e.ObjectId))
                    ids.Add(e.ObjectId);
            }
            return Result(ids);
        }

        /// <summary>
        /// Only entities owned by the current space are searched here, whereas the CAD program's
        /// SelectAll takes matching entities from the whole drawing, other layouts included.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            Database db = doc.Database;
            var space = (BlockTableRecord)db.Lookup(db.CurrentSpaceId.H);
            return Result(space.Where(id => filter == null || filter.Matches((Entity)db.Lookup(id.H))));
        }


        private static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var set = new SelectionSet(ids);
            return set.Count == 0 ? new PromptSelectionResult { Status = PromptStatus.Error }
                : new PromptSelectionResult { Status = PromptStatus.OK, Value = set };
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string s = Host.ReadInput(options.Message);
                if (s == null) return new PromptIntegerResult(PromptStatus.Cancel);
                int v;
                if (s.Trim() == "") return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, options.DefaultValue) : new PromptIntegerResult(PromptStatus.None);
                if (int.TryParse(s.Trim(), out v)) return new PromptIntegerResult(PromptStatus.OK, v);
                Host.Write("需要整数值。\n");
            }
        }


        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string s = Host.ReadInput(options.Message);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel);
                if (s.Trim() == "") return new PromptPointResult(PromptStatus.None);
                Point3d p;
                if (TryPoint(s, out p)) return new PromptPointResult(PromptStatus.OK, p);
                Host.Write("点无效。\n");
            }
        }


        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string s = Host.ReadInput(options.Message + " [" + string.Join("/", options.Keywords) + "]: ");
                if (s == null) return new PromptResult(PromptStatus.Cancel);
                s = s.Trim();
                if (s == "")
                {
                    if (!string.IsNullOrEmpty(options.Keywords.Default)) return new PromptResult(PromptStatus.OK, options.Keywords.Default);
                    if (options.AllowNone) return new PromptResult(PromptStatus.None);
                    continue;
                }
                string k = options.Keywords.FirstOrDefault(kw => kw.StartsWith(s, StringComparison.OrdinalIgnoreCase));
                if (k != null) return new PromptResult(PromptStatus.OK, k);
                Host.Write("无效的关键字。\n");
            }
        }

        /// <summary>Runs the jig's Sampler on one input, then its Update.</summary>
        public PromptResult Drag(Jig jig)
        {
            if (jig.Sampler(new JigPrompts()) == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel);
            jig.Update();
            return new PromptResult(PromptStatus.OK);
        }

        internal static bool TryPoint(string s, out Point3d p)
        {
            p = Point3d.Origin;
            string[] parts = s.Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            var v = new double[3];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            p = new Point3d(v[0], v[1], v[2]);
            return true;
        }
    }
}
