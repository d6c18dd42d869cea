// Stand-in for the CAD program's drawing files: the stand-in's own text format (one JSON
// object a line: a header with the table handles, then every live object with its fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    internal static class DrawingFile
    {
        private const string Magic = "ZWSTUB-DWG 1";

        public static void Write(Database db, string path)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Magic);
            sb.AppendLine(new JObject
            {
                ["blockTable"] = db.blockTable, ["layerTable"] = db.layerTable, ["textStyleTable"] = db.textStyleTable,
                ["nod"] = db.nod, ["clayer"] = db.clayer, ["next"] = db.nextHandle
            }.ToString(Formatting.None));
            foreach (DBObject o in db.AllObjects)
            {
                if (o.erased) continue;
                var fields = new JObject();
                foreach (FieldInfo f in DBObject.Fields(o.GetType()))
                    fields[f.Name] = ToToken(f.GetValue(o));
                sb.AppendLine(new JObject
                {
                    ["type"] = o.GetType().Name, ["h"] = o.handle, ["owner"] = o.owner, ["f"] = fields
                }.ToString(Formatting.None));
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        public static void Read(Database db, string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            if (lines.Length < 2 || lines[0] != Magic) throw new IOException("eBadDwgHeader " + path);
            JObject head = JObject.Parse(lines[1]);
            db.blockTable = (long)head["blockTable"];
            db.layerTable = (long)head["layerTable"];
            db.textStyleTable = (long)head["textStyleTable"];
            db.nod = (long)head["nod"];
            db.clayer = (long)head["clayer"];
            for (int i = 2; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "") continue;
                JObject line = JObject.Parse(lines[i]);
                Type t = typeof(DBObject).Assembly.GetType("ZwSoft.ZwCAD.DatabaseServices." + (string)line["type"], true);
                var o = (DBObject)Activator.CreateInstance(t, true);
                o.handle = (long)line["h"];
                o.owner = (long)line["owner"];
                var fields = (JObject)line["f"];
                foreach (FieldInfo f in DBObject.Fields(t))
                    if (fields[f.Name] != null) f.SetValue(o, FromToken(db, fields[f.Name], f.FieldType));
                db.Put(o);
            }
            db.nextHandle = Math.Max(db.nextHandle, (long)head["next"]);
        }

        private static JToken ToToken(object v)
        {
            if (v is ObjectId) return ((ObjectId)v).H;
            if (v is List<ObjectId>) return new JArray(((List<ObjectId>)v).ConvertAll(id => (object)id.H).ToArray());
            if (v is Dictionary<string, ObjectId>)
            {
                var o = new JObject();
                foreach (var kv in (Dictionary<string, ObjectId>)v) o[kv.Key] = kv.Value.H;
                return o;
            }
            if (v is List<TypedValue>)
                return new JArray(((List<TypedValue>)v).ConvertAll(tv => (object)new JArray(tv.TypeCode, tv.Value == null ? null : tv.Value.ToString())).ToArray());
            return v == null ? JValue.CreateNull() : JToken.FromObject(v);
        }

        private static object FromToken(Database db, JToken t, Type type)
        {
            if (type == typeof(ObjectId)) return db.Id((long)t);
            if (type == typeof(List<ObjectId>)) return new List<ObjectId>(((JArray)t).Select(x => db.Id((long)x)));
            if (type == typeof(Dictionary<string, ObjectId>))
            {
                var d = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in (JObject)t) d[p.Key] = db.Id((long)p.Value);
                return d;
            }
            if (type == typeof(List<TypedValue>))
                return new List<TypedValue>(((JArray)t).Select(x => new TypedValue((short)x[0], (string)x[1])));
            return t.ToObject(type);
        }
    }

    internal static class JArrayExtensions
    {
        public static IEnumerable<TResult> Select<TResult>(this JArray a, Func<JToken, TResult> f)
        {
            foreach (JToken t in a) yield return f(t);
        }
    }
}
