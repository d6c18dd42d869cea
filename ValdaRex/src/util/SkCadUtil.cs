/*
 * Static helpers over the host CAD session: they reach the active document, its editor and
 * databases, print to the command line from any thread, queue command text, take a number out of a
 * string, keep JSON objects under named-objects-dictionary keys, and copy chosen block definitions
 * between databases. Most helpers dereference MdiActiveDocument directly, so they need an open
 * document; only WriteMessageForSafe checks for one. ReadCustData and WriteCustData share one
 * format, a single text value holding JSON.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ValdaRex.util
{
    /// <summary>
    /// CAD 常用操作: 当前文档, 数据库, 命令行, 自定义数据, 块定义复制.
    /// </summary>
    public static class SkCadUtil
    {
        /// <summary>
        /// Set once, when the class is first used, so that first use must happen on the CAD main
        /// thread for WriteMessageForSafe to tell the threads apart.
        /// </summary>
        private static readonly int mainThreadId = Thread.CurrentThread.ManagedThreadId;

        public static Document GetActiveDocument()
        {
            return Application.DocumentManager.MdiActiveDocument;
        }

        public static Editor GetEditor()
        {
            return Application.DocumentManager.MdiActiveDocument.Editor;
        }

        public static Database GetWorkingDatabase()
        {
            return HostApplicationServices.WorkingDatabase;
        }

        public static Database GetMdiActiveDocumentDatabase()
        {
            return Application.DocumentManager.MdiActiveDocument.Database;
        }

        public static string GetCadInfo()
        {
            // Only the major part is used: a version of 2021.0 gives "ZWCAD 2021".
            return "ZWCAD " + Application.Version.Major;
        }

        public static void WriteMessage(string msg)
        {
            GetEditor().WriteMessage(msg);
        }

        /// <summary>
        /// 没有文档时只写调试输出; 非主线程时转到主线程写
        /// </summary>
        public static void WriteMessageForSafe(string msg)
        {
            if (Application.DocumentManager.MdiActiveDocument == null)
            {
                Debug.WriteLine(msg);
            }
            else if (Thread.CurrentThread.ManagedThreadId != mainThreadId && PublicData.mainThreadSynContext != null)
            {
                // Re-enters this method on the main thread, where the thread ids match and the
                // message is written; with no saved context, a worker thread falls through and
                // writes directly.
                PublicData.mainThreadSynContext.Post(o => WriteMessageForSafe(msg), null);
            }
            else
            {
                WriteMessage(msg);
            }
        }

        /// <summary>
        /// 把命令发送到命令行, withEnter 为真时带回车
        /// </summary>
        public static void SendCmd(string cmd, bool withEnter)
        {
            // The appended newline acts as Enter; the text is queued and runs only after the
            // current command returns.
            GetActiveDocument().SendStringToExecute(withEnter ? cmd + "\n" : cmd, true, false, false);
        }

        public static void SendEscKey()
        {
            GetActiveDocument().SendStringToExecute("\x1B\x1B", true, false, false);
        }

        /// <summary>
        /// 取字符串中的第一段数字, 如 CX12 得 12; 没有数字时为 0
        /// </summary>
        public static int GetNumFromString(string str)
        {
            Match m = Regex.Match(str ?? "", "[0-9]+");
            int val;
            // Only the first run of digits counts, e.g. "A3B45" gives 3; a run too long for an
            // int, such as "99999999999", fails TryParse and also gives 0.
            return m.Success && int.TryParse(m.Value, out val) ? val : 0;
        }

        /// <summary>
        /// 读取保存在命名对象字典中的自定义数据(JSON), 没有时返回 default
        /// </summary>
        public static T ReadCustData<T>(Database db, string key)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = trans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
                // Returning here disposes the transaction without Commit; nothing was opened for
                // write, so nothing is lost.
                if (!nod.Contains(key)) return default(T);
                // The key must name an Xrecord, otherwise the as cast yields null and the next
                // line throws.
                Xrecord xrec = trans.GetObject(nod.GetAt(key), OpenMode.ForRead) as Xrecord;
                TypedValue[] values = xrec.Data.AsArray();
                trans.Commit();
                // Only the first value is read and its ToString parsed as JSON, matching the
                // single text value WriteCustData stores.
                return values.Length == 0 ? default(T) : JsonConvert.DeserializeObject<T>(values[0].Value.ToString());
            }
        }

        public static void WriteCustData<T>(Database db, string key, T data)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = trans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                ResultBuffer rb = new ResultBuffer(new TypedValue((int)DxfCode.Text, JsonConvert.SerializeObject(data)));
                // An existing entry keeps its Xrecord and ObjectId and only gets new data; a new
                // key gets a fresh Xrecord added to the dictionary.
                if (nod.Contains(key))
                {
                    Xrecord xrec = trans.GetObject(nod.GetAt(key), OpenMode.ForWrite) as Xrecord;
                    xrec.Data = rb;
                }
                else
                {
                    Xrecord xrec = new Xrecord { Data = rb };
                    nod.SetAt(key, xrec);
                    trans.AddNewlyCreatedDBObject(xrec, true);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 把源数据库中 process 接受的块定义复制到目标数据库, 已有的同名块保留
        /// </summary>
        public static bool CloneDatabase(Database srcDb, Database destDb, IAddBlockProcess process)
        {
            try
            {
                ObjectIdCollection ids = new ObjectIdCollection();
                using (Transaction trans = srcDb.TransactionManager.StartTransaction())
                {
                    BlockTable bt = trans.GetObject(srcDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                    foreach (ObjectId id in bt)
                    {
                        BlockTableRecord btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                        // Names beginning with * (model space, paper space and anonymous blocks)
                        // are never copied; process decides for every other name.
                        if (!btr.Name.StartsWith("*") && process.IsExistBlkName(btr.Name))
                        {
                            ids.Add(id);
                        }
                    }
                    trans.Commit();
                }
                if (ids.Count == 0) return false;
                using (Transaction trans = destDb.TransactionManager.StartTransaction())
                {
                    destDb.WblockCloneObjects(ids, destDb.BlockTableId, new IdMapping(), DuplicateRecordCloning.Ignore, false);
                    trans.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteMessage("导入测点块出错了:" + ex.Message + "\n");
                return false;
            }
        }
    }
}
