using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValdaRex.cmd;
using ValdaRex.util;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ValdaRex.Tests
{
    /// <summary>
    /// The plug-in loaded once in the host stand-in; each test gets a new drawing, its own console
    /// input, and a driver that answers the dialogs the test expects.
    /// </summary>
    public static class Cad
    {
        public static CmdOperator App;
        public static bool JihuoAtLoad;
        public static StringWriter Output = new StringWriter();
        private static Driver driver;

        public static Document Reset(string input = "", string dwg = null)
        {
            if (driver != null) driver.Stop();
            driver = new Driver();
            // As on the CAD's UI thread, posted callbacks run on this thread's message loop.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            PublicData.mainThreadSynContext = System.Threading.SynchronizationContext.Current;
            if (App == null)
            {
                File.Delete(Path.Combine(Path.GetDirectoryName(typeof(CmdOperator).Assembly.Location), "updater.log"));
                Host.Output = Output;
                Host.SetInput(new StringReader(""));
                App = (CmdOperator)Host.Load(typeof(CmdOperator).Assembly);
                JihuoAtLoad = PublicData.Pub_Req_Jihuo;
            }
            Host.Close();
            Host.ClearPending();
            // Tests begin behind the registration check.
            PublicData.Init_Finished = true;
            PublicData.Pub_Reg_State = true;
            PublicData.Pub_Req_Jihuo = false;
            PublicData.LastPlacedBlkName = "";
            PublicData.IsPopDlg = true;
            PublicData.Pub_BiLi_Scale = 1.0;
            Output.GetStringBuilder().Clear();
            Document doc = Host.Open(dwg);
            Host.SetInput(new StringReader(input));
            return doc;
        }

        /// <summary>What the updater stand-in beside the plug-in recorded (waits for it to start).</summary>
        public static string UpdaterLog()
        {
            string log = Path.Combine(PublicData.Pub_Dll_Path, "updater.log");
            for (int i = 0; i < 200 && !File.Exists(log); i++) System.Threading.Thread.Sleep(50);
            return File.ReadAllText(log);
        }

        /// <summary>A main dialog for the current drawing with its grid filled, as ff shows it.</summary>
        public static ValdaRex.dlg.LayerPropertyForm NewForm()
        {
            var form = new ValdaRex.dlg.LayerPropertyForm();
            Call(form, "LayerPropertyForm_Load", form, EventArgs.Empty);
            return form;
        }

        /// <summary>Places count points of the block's type through the plug-in, at x = 10, 20, ...</summary>
        public static void Place(ValdaRex.dlg.LayerPropertyForm form, string block, int count)
        {
            Input(string.Concat(Enumerable.Range(1, count).Select(i => (i * 10) + "," + (i * 10) + "\n")));
            for (int i = 0; i < count; i++) ValdaRex.bll.BllHelper.PlaceBlock(block, form);
            Host.ClearPending();
        }

        /// <summary>Pumps window messages until the condition holds (at most 15 s).</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 750 && !condition(); i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public static void Input(string input) { Host.SetInput(new StringReader(input)); }

        /// <summary>Answers the next modal dialogs in order; any other dialog is closed and recorded.</summary>
        public static void Expect(params Action<Form>[] handlers) { driver.Expect(handlers); }

        /// <summary>Texts of the message boxes that were shown.</summary>
        public static List<string> Messages { get { return driver.Messages; } }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Clicks the button (also on a main dialog that is not shown).</summary>
        public static void Click(Form form, string button) { Call(Field<Button>(form, button), "OnClick", EventArgs.Empty); }

        public static void Keys(Form form, string typed)
        {
            foreach (char c in typed) Call(form, "LayerPropertyForm_KeyPress", form, new KeyPressEventArgs(c));
        }

        public static Database Db { get { return HostApplicationServices.WorkingDatabase; } }

        /// <summary>Block references in model space, with their point-number text.</summary>
        public static List<Placed> Blocks()
        {
            var lst = new List<Placed>();
            using (Transaction tr = Db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in ms)
                {
                    var br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                    if (br == null) continue;
                    var p = new Placed { Id = id, Name = br.Name, Layer = br.Layer, Position = br.Position, Rotation = br.Rotation, Scale = br.ScaleFactors.X };
                    foreach (ObjectId aid in br.AttributeCollection)
                    {
                        var a = (AttributeReference)tr.GetObject(aid, OpenMode.ForRead);
                        p.Text = a.TextString;
                        p.TextVisible = a.Visible;
                        p.TextPosition = a.Position;
                    }
                    lst.Add(p);
                }
                tr.Commit();
            }
            return lst;
        }

        public static List<DBText> Texts()
        {
            using (Transaction tr = Db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                var lst = ms.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<DBText>().ToList();
                tr.Commit();
                return lst;
            }
        }

        public class Placed
        {
            public ObjectId Id;
            public string Name, Layer, Text;
            public Point3d Position, TextPosition;
            public double Rotation, Scale;
            public bool TextVisible;
            public string Handle { get { return Id.Handle.ToString(); } }
        }

        private class Driver
        {
            private readonly Queue<Action<Form>> handlers = new Queue<Action<Form>>();
            private readonly HashSet<Form> seen = new HashSet<Form>();
            private readonly Timer timer = new Timer { Interval = 30 };
            public readonly List<string> Messages = new List<string>();

            public Driver()
            {
                timer.Tick += Tick;
                timer.Start();
            }

            public void Expect(Action<Form>[] hs) { foreach (var h in hs) handlers.Enqueue(h); }
            public void Stop() { timer.Stop(); timer.Dispose(); }

            private void Tick(object sender, EventArgs e)
            {
                Form f = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal && !seen.Contains(x));
                if (f == null) return;
                seen.Add(f);
                f.FormClosed += (o, a) => seen.Remove(f);
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null) Messages.Add((string)text.GetValue(f));
                // Run after this tick returns, so a dialog the handler opens gets answered too.
                Action<Form> handler = handlers.Count > 0 ? handlers.Dequeue() : x =>
                {
                    Messages.Add("UNEXPECTED " + x.GetType().Name);
                    x.DialogResult = DialogResult.Cancel;
                };
                // A dialog that stays open after its handler may take the next handler.
                f.BeginInvoke((Action)(() =>
                {
                    handler(f);
                    if (f.Visible && f.DialogResult == DialogResult.None) seen.Remove(f);
                }));
            }
        }
    }
}
