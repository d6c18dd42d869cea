// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.ApplicationServices) and the part of
// the CAD program that hosts a plug-in: it loads the plug-in, keeps one document, and runs
// typed commands read from the console while a Windows Forms message loop keeps going.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public class DocumentCollectionEventArgs : EventArgs
    {
        public Document Document { get; private set; }
        public DocumentCollectionEventArgs(Document document) { Document = document; }
    }
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class Document
    {
        public string Name { get; internal set; }
        public Database Database { get; private set; }
        public Editor Editor { get; private set; }
        internal Document(string name, Database db) { Name = name; Database = db; Editor = new Editor(this); }

        /// <summary>Queues text that the host runs as if typed once the current command ends.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // The three flags are ignored here and the text always goes to the one host queue,
            // whereas the CAD applies activate and wrapUpInactiveDoc to the target document and
            // echoes the text when echoCommand is true.
            Host.Queue(command);
        }
    }

    public class DocumentCollection
    {
        internal readonly List<Document> docs = new List<Document>();
        public Document MdiActiveDocument { get; internal set; }
        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentActivated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;

        internal void RaiseCreated(Document d) { DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(d)); }
        internal void RaiseActivated(Document d) { DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(d)); }
        internal void RaiseToBeDestroyed(Document d) { DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(d)); }
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager { get; internal set; } = new DocumentCollection();
        /// <summary>
        /// Fixed at 2021.0 here, unlike the CAD, which reports the version of the program actually
        /// running.
        /// </summary>
        public static Version Version { get { return new Version(2021, 0); } }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }
    }

    /// <summary>The host program's part (not an API of the CAD program).</summary>
    public static class Host
    {
        private static BlockingCollection<string> lines = new BlockingCollection<string>();
        private static readonly Queue<string> pending = new Queue<string>();
        private static string partial = "";
        private static readonly Dictionary<string, Action> commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<IExtensionApplication> apps = new List<IExtensionApplication>();
        private static string lastCommand;
        private static readonly Dictionary<Tuple<Document, Type>, object> commandObjects = new Dictionary<Tuple<Document, Type>, object>();

        public static TextWriter Output { get; set; } = Console.Out;

        public static void Write(string text) { Output.Write(text); Output.Flush(); }

        /// <summary>Takes input lines from the reader on a background thread.</summary>
        public static void SetInput(TextReader reader)
        {
            var q = new BlockingCollection<string>();
            lines = q;
            var t = new Thread(() =>
            {
                string l;
                while ((l = reader.ReadLine()) != null) q.Add(l);
                q.CompleteAdding();
            }) { IsBackground = true };
            t.Start();
        }

        /// <summary>Reads one line while pumping window messages; null on end of input, or on "*Cancel*" at a command's own prompt.</summary>
        public static string ReadInput(string prompt) { return ReadInput(prompt, false); }

        /// <summary>At the command prompt, text queued by SendStringToExecute runs as soon as it comes.</summary>
        private static string ReadInput(string prompt, bool commandPrompt)
        {
            Write(prompt);
            var q = lines;
            while (true)
            {
                string s;
                if (commandPrompt && pending.Count > 0) return pending.Dequeue();
                if (q.TryTake(out s, 15))
                {
                    Write(s + "\n");
                    return !commandPrompt && s.Trim() == "*Cancel*" ? null : s;
                }
                if (q.IsCompleted) return null;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>Text queued by SendStringToExecute and not yet run.</summary>
        public static IReadOnlyList<string> Pending { get { return pending.ToList(); } }

        public static void ClearPending() { pending.Clear(); partial = ""; }

        internal static void Queue(string text)
        {
            // Escape and Ctrl+C characters are simply dropped here, while in the CAD they cancel
            // the running command; also only a newline ends an input here, whereas the CAD takes a
            // space as Enter too.
            text = partial + text.Replace("\x1B", "").Replace("\x03", "");
            string[] parts = text.Split('\n');
            for (int i = 0; i < parts.Length - 1; i++) pending.Enqueue(parts[i].TrimEnd('\r'));
            partial = parts[parts.Length - 1];
        }

        /// <summary>Opens the drawing (a new one when path is null) as the active document and raises the document events.</summary>
        public static Document Open(string path)
        {
            var db = new Database(path == null, false);
            if (path != null) db.ReadDwgFile(path, FileShare.Read, true, "");
            var doc = new Document(path ?? "Drawing1.dwg", db);
            Application.DocumentManager.docs.Add(doc);
            Application.DocumentManager.MdiActiveDocument = doc;
            HostApplicationServices.WorkingDatabase = db;
            Application.DocumentManager.RaiseCreated(doc);
            Application.DocumentManager.RaiseActivated(doc);
            return doc;
        }

        /// <summary>Closes the active document: raises DocumentToBeDestroyed first.</summary>
        public static void Close()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            Application.DocumentManager.RaiseToBeDestroyed(doc);
            Application.DocumentManager.docs.Remove(doc);
            Application.DocumentManager.MdiActiveDocument = null;
            HostApplicationServices.WorkingDatabase = null;
        }

        /// <summary>Loads the plug-in, registers its [CommandMethod]s and calls Initialize.</summary>
        public static IExtensionApplication Load(string dllPath)
        {
            return Load(Assembly.LoadFrom(Path.GetFullPath(dllPath)));
        }

        public static IExtensionApplication Load(Assembly asm)
        {
            foreach (Type t in asm.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract))
                apps.Add((IExtensionApplication)Activator.CreateInstance(t));
            foreach (Type t in asm.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                    foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    {
                        MethodInfo method = m;
                        Type type = t;
                        // As in the CAD, an instance command runs on one object of its class per document.
                        commands[a.GlobalName] = () =>
                        {
                            object target = null;
                            var key = Tuple.Create(Application.DocumentManager.MdiActiveDocument, type);
                            if (!method.IsStatic && !commandObjects.TryGetValue(key, out target))
                                commandObjects[key] = target = Activator.CreateInstance(type);
                            method.Invoke(target, null);
                        };
                    }
            foreach (var app in apps) app.Initialize();
            return apps.FirstOrDefault();
        }

        /// <summary>Runs one typed line: a command name (with SAVEAS's path), or the host's own command.</summary>
        public static void Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string name = parts[0];
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // REGEN only prints the CAD's message and regenerates nothing, and LIST prints every
            // entity of the current space without asking for objects, unlike the CAD's LIST.
            if (name.Equals("REGEN", StringComparison.OrdinalIgnoreCase)) Write("正在重生成模型。\n");
            else if (name.Equals("LIST", StringComparison.OrdinalIgnoreCase)) List(doc.Database);
            else if (name.Equals("SAVEAS", StringComparison.OrdinalIgnoreCase))
            {
                string path = parts.Length > 1 ? parts[1].Trim() : Host.ReadInput("文件名: ");
                if (path == null) return;
                doc.Database.SaveAs(path, DwgVersion.Current);
                doc.Name = path;
            }
            else
            {
                Action cmd;
                if (!commands.TryGetValue(name, out cmd)) { Write("未知命令\"" + name + "\"。\n"); return; }
                try { cmd(); }
                catch (TargetInvocationException ex) { Write("\n命令出错: " + ex.InnerException + "\n"); }
            }
            lastCommand = name;
        }

        /// <summary>Runs the text queued by SendStringToExecute; an empty line repeats the last command.</summary>
        public static void RunPending()
        {
            while (pending.Count > 0) Dispatch(pending.Dequeue());
        }

        private static bool Dispatch(string line)
        {
            line = line.Trim();
            if (line == "*Cancel*") return true;
            if (line == "") { if (lastCommand != null) Execute(lastCommand); return true; }
            if (line.Equals("QUIT", StringComparison.OrdinalIgnoreCase)) return false;
            Execute(line);
            return true;
        }

        private static void List(Database db)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in ms)
                {
                    var e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    string extra = "";
                    var br = e as BlockReference;
                    if (br != null)
                    {
                        extra = " 块=" + br.Name + " 位置=" + br.Position + " 旋转=" + br.Rotation.ToString("0.####") + " 比例=" + br.ScaleFactors.X.ToString("0.####");
                        foreach (ObjectId aid in br.AttributeCollection)
                        {
                            var a = (AttributeReference)tr.GetObject(aid, OpenMode.ForRead);
                            extra += " 属性[" + a.Tag + "=" + a.TextString + (a.Visible ? "" : ",隐藏") + " 位置=" + a.Position + "]";
                        }
                    }
                    var t = e as DBText;
                    if (t != null) extra = " 文字=" + t.TextString + " 位置=" + t.Position + " 高度=" + t.Height.ToString("0.####");
                    var c = e as Circle;
                    if (c != null) extra = " 圆心=" + c.Center + " 半径=" + c.Radius;
                    Write(string.Format("{0} {1} 图层={2}{3}\n", e.Handle, e.GetType().Name, e.Layer, extra));
                }
                tr.Commit();
            }
        }

        /// <summary>The host program: plug-in path, then an optional drawing to open.</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Write("用法: ZwCadHost <插件.dll> [图纸]\n"); return 2; }
            System.Windows.Forms.Application.EnableVisualStyles();
            SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            SetInput(Console.In);
            Load(args[0]);
            Open(args.Length > 1 ? args[1] : null);
            while (true)
            {
                RunPending();
                string line = ReadInput("\n命令: ", true);
                if (line == null || !Dispatch(line)) break;
            }
            Close();
            foreach (var app in apps) app.Terminate();
            return 0;
        }
    }
}
