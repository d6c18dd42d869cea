// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.DatabaseServices): the drawing
// database, its object table, tables and transactions, working in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
    public enum DuplicateRecordCloning { NotApplicable = 0, Ignore = 1, Replace = 2 }
    public enum DwgVersion { Current = 0 }

    public struct Handle
    {
        public long Value;
        public Handle(long value) { Value = value; }
        public override string ToString() { return Value.ToString("X"); }
    }

    public struct ObjectId
    {
        internal readonly Database Db;
        internal readonly long H;
        internal ObjectId(Database db, long h) { Db = db; H = h; }

        public static readonly ObjectId Null = new ObjectId();
        public bool IsNull { get { return Db == null || H == 0; } }
        public bool IsErased { get { var o = IsNull ? null : Db.Lookup(H); return o == null || o.IsErased; } }
        public Handle Handle { get { return new Handle(H); } }

        public DBObject GetObject(OpenMode mode) { return GetObject(mode, false); }
        public DBObject GetObject(OpenMode mode, bool openErased)
        {
            if (IsNull) throw new InvalidOperationException("eNullObjectId");
            Transaction tr = Db.TransactionManager.TopTransaction;
            if (tr == null) throw new InvalidOperationException("eNoActiveTransactions");
            return tr.GetObject(this, mode, openErased);
        }

        public static bool operator ==(ObjectId a, ObjectId b) { return a.IsNull ? b.IsNull : (a.Db == b.Db && a.H == b.H); }
        public static bool operator !=(ObjectId a, ObjectId b) { return !(a == b); }
        public override bool Equals(object o) { return o is ObjectId && (ObjectId)o == this; }
        public override int GetHashCode() { return IsNull ? 0 : H.GetHashCode(); }
        public override string ToString() { return "(" + H + ")"; }
    }

    public class ObjectIdCollection : List<ObjectId> { }

    public class IdMapping
    {
        internal readonly Dictionary<ObjectId, ObjectId> Map = new Dictionary<ObjectId, ObjectId>();
    }

    /// <summary>Base of every database-resident object.</summary>
    public abstract class DBObject : IDisposable
    {
        internal Database db;
        internal long handle;
        internal long owner;
        internal bool erased;

        public ObjectId ObjectId { get { return db == null ? ObjectId.Null : new ObjectId(db, handle); } }
        public ObjectId Id { get { return ObjectId; } }
        public Database Database { get { return db; } }
        public Handle Handle { get { return new Handle(handle); } }
        public ObjectId OwnerId { get { return db == null ? ObjectId.Null : new ObjectId(db, owner); } }
        public bool IsErased { get { return erased; } }

        public void Erase() { Track(); erased = true; }
        public void UpgradeOpen() { Track(); }
        /// <summary>
        /// Does nothing here; in the CAD, disposing an object that was never added to a database
        /// deletes it.
        /// </summary>
        public void Dispose() { }

        /// <summary>Records the object's state in the top transaction before it changes.</summary>
        internal void Track()
        {
            Transaction tr = db == null ? null : db.TransactionManager.TopTransaction;
            if (tr != null) tr.Track(this);
        }

        internal DBObject ShallowCopy()
        {
            var copy = (DBObject)MemberwiseClone();
            foreach (FieldInfo f in Fields(GetType()))
                f.SetValue(copy, CopyValue(f.GetValue(this)));
            return copy;
        }

        internal static object CopyValue(object v)
        {
            if (v is List<ObjectId>) return new List<ObjectId>((List<ObjectId>)v);
            if (v is List<TypedValue>) return new List<TypedValue>((List<TypedValue>)v);
            if (v is List<Geometry.Point2d>) return new List<Geometry.Point2d>((List<Geometry.Point2d>)v);
            if (v is Dictionary<string, ObjectId>) return new Dictionary<string, ObjectId>((Dictionary<string, ObjectId>)v, StringComparer.OrdinalIgnoreCase);
            return v;
        }

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        /// <summary>The instance fields that make up an object's state (the base bookkeeping fields aside).</summary>
        internal static FieldInfo[] Fields(Type t)
        {
            lock (fieldCache)
            {
                FieldInfo[] fs;
                if (!fieldCache.TryGetValue(t, out fs))
                {
                    var lst = new List<FieldInfo>();
                    for (Type c = t; c != typeof(DBObject); c = c.BaseType)
                        lst.AddRange(c.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly));
                    fs = lst.OrderBy(f => f.DeclaringType.Name + "." + f.Name).ToArray();
                    fieldCache[t] = fs;
                }
                return fs;
            }
        }
    }

    public class TransactionManager
    {
        internal readonly Database Db;
        internal readonly List<Transaction> Stack = new List<Transaction>();
        internal TransactionManager(Database db) { Db = db; }
        public Transaction TopTransaction { get { return Stack.Count == 0 ? null : Stack[Stack.Count - 1]; } }
        public Transaction StartTransaction()
        {
            var tr = new Transaction(this);
            Stack.Add(tr);
            return tr;
        }
    }

    /// <summary>Disposing without Commit rolls back every change and addition made in it.</summary>
    public class Transaction : IDisposable
    {
        private readonly TransactionManager tm;
        private readonly List<KeyValuePair<DBObject, DBObject>> snapshots = new List<KeyValuePair<DBObject, DBObject>>();
        private readonly HashSet<DBObject> tracked = new HashSet<DBObject>();
        private readonly List<DBObject> added = new List<DBObject>();
        private bool done;

        internal Transaction(TransactionManager tm) { this.tm = tm; }

        public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            DBObject o = id.IsNull ? null : id.Db.Lookup(id.H);
            if (o == null) throw new InvalidOperationException("eInvalidObjectId " + id);
            if (o.erased && !openErased) throw new InvalidOperationException("eWasErased " + id);
            // Open modes are not enforced: an object opened ForRead can be changed without error,
            // whereas the CAD throws eNotOpenForWrite; here ForWrite only snapshots the object for
            // rollback.
            if (mode == OpenMode.ForWrite) Track(o);
            return o;
        }

        /// <summary>
        /// Does nothing here, unlike the CAD, where a new object must be registered this way;
        /// Database.Add already records it with the top transaction, so an abort removes it with or
        /// without this call.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        internal void Track(DBObject o)
        {
            if (tracked.Add(o)) snapshots.Add(new KeyValuePair<DBObject, DBObject>(o, o.ShallowCopy()));
        }

        internal void Added(DBObject o) { added.Add(o); }

        public void Commit()
        {
            if (done) return;
            done = true;
            tm.Stack.Remove(this);
            Transaction parent = tm.TopTransaction;
            if (parent != null)
            {
                foreach (var s in snapshots)
                    if (parent.tracked.Add(s.Key)) parent.snapshots.Add(s);
                parent.added.AddRange(added);
            }
        }

        public void Abort()
        {
            if (done) return;
            done = true;
            tm.Stack.Remove(this);
            for (int i = snapshots.Count - 1; i >= 0; i--)
            {
                DBObject o = snapshots[i].Key, s = snapshots[i].Value;
                foreach (FieldInfo f in DBObject.Fields(o.GetType()))
                    f.SetValue(o, DBObject.CopyValue(f.GetValue(s)));
                o.erased = s.erased;
            }
            foreach (DBObject o in added) o.db.Remove(o);
        }

        public void Dispose() { Abort(); }
    }

    public class Database : IDisposable
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        internal long nextHandle = 1;
        internal long blockTable, layerTable, textStyleTable, nod, clayer;

        public Database() : this(true, false) { }

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            // The default drawing here holds only the block, layer and text style tables, the
            // named objects dictionary, layer 0, style Standard and model space, without the CAD's
            // paper space or layouts; noDocument is ignored.
            if (!buildDefaultDrawing) return;
            var bt = new BlockTable();
            blockTable = Add(bt, null).H;
            var lt = new LayerTable();
            layerTable = Add(lt, null).H;
            var tst = new TextStyleTable();
            textStyleTable = Add(tst, null).H;
            nod = Add(new DBDictionary(), null).H;
            clayer = lt.Add(new LayerTableRecord { Name = "0" }).H;
            tst.Add(new TextStyleTableRecord { Name = "Standard" });
            var ms = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
            bt.Add(ms);
            ms.drawOrder = Add(new DrawOrderTable(), ms);
        }

        public TransactionManager TransactionManager { get; private set; }
        public ObjectId BlockTableId { get { return Id(blockTable); } }
        public ObjectId LayerTableId { get { return Id(layerTable); } }
        public ObjectId TextStyleTableId { get { return Id(textStyleTable); } }
        public ObjectId NamedObjectsDictionaryId { get { return Id(nod); } }
        public ObjectId Clayer { get { return Id(clayer); } set { clayer = value.H; } }
        /// <summary>
        /// Always model space here, while in the CAD it follows the active space.
        /// </summary>
        public ObjectId CurrentSpaceId { get { return ((BlockTable)Lookup(blockTable))[BlockTableRecord.ModelSpace]; } }

        internal ObjectId Id(long h) { return h == 0 ? ObjectId.Null : new ObjectId(this, h); }
        internal DBObject Lookup(long h) { DBObject o; objects.TryGetValue(h, out o); return o; }
        internal IEnumerable<DBObject> AllObjects { get { return objects.Values; } }

        /// <summary>Makes the object resident with a new handle; the top transaction undoes it on abort.</summary>
        internal ObjectId Add(DBObject o, DBObject ownerObj)
        {
            if (o.db != null) throw new InvalidOperationException("eAlreadyInDb");
            o.db = this;
            o.handle = nextHandle++;
            o.owner = ownerObj == null ? 0 : ownerObj.handle;
            objects[o.handle] = o;
            Transaction tr = TransactionManager.TopTransaction;
            if (tr != null) tr.Added(o);
            return o.ObjectId;
        }

        internal void Put(DBObject o)
        {
            o.db = this;
            objects[o.handle] = o;
            if (o.handle >= nextHandle) nextHandle = o.handle + 1;
        }

        internal void Remove(DBObject o)
        {
            objects.Remove(o.handle);
            o.db = null;
        }

        public void ReadDwgFile(string fileName, FileShare mode, bool allowCPConversion, string password)
        {
            // The share mode, code-page flag and password are ignored here.
            DrawingFile.Read(this, fileName);
        }

        public void SaveAs(string fileName, DwgVersion version)
        {
            DrawingFile.Write(this, fileName);
        }

        /// <summary>
        /// Copies block definitions (with their entities and the layers they use) into this
        /// database's block table. An existing name is kept with Ignore and replaced otherwise.
        /// </summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            var bt = (BlockTable)Lookup(blockTable);
            var lt = (LayerTable)Lookup(layerTable);
            var tst = (TextStyleTable)Lookup(textStyleTable);
            var copies = new List<DBObject>();
            foreach (ObjectId srcId in identifiers)
            {
                var src = srcId.Db.Lookup(srcId.H) as BlockTableRecord;
                if (src == null) continue;
                if (bt.Has(src.Name))
                {
                    if (cloning == DuplicateRecordCloning.Ignore) { mapping.Map[srcId] = bt[src.Name]; continue; }
                    // Replace erases the old record and adds a new one under a new ObjectId, so
                    // existing block references keep pointing at the erased record here, while in
                    // the CAD they show the replaced definition.
                    Lookup(bt[src.Name].H).Erase();
                }
                var btr = (BlockTableRecord)src.ShallowCopy();
                btr.db = null;
                btr.entities = new List<ObjectId>();
                btr.drawOrder = ObjectId.Null;
                mapping.Map[srcId] = bt.Add(btr);
                foreach (ObjectId eid in src.entities)
                {
                    DBObject e = eid.Db.Lookup(eid.H);
                    if (e == null || e.erased) continue;
                    DBObject c = e.ShallowCopy();
                    c.db = null;
                    mapping.Map[eid] = btr.AppendEntity((Entity)c);
                    copies.Add(c);
                }
            }
            foreach (DBObject c in copies)
            {
                foreach (FieldInfo f in DBObject.Fields(c.GetType()))
                {
                    if (f.FieldType != typeof(ObjectId)) continue;
                    var v = (ObjectId)f.GetValue(c);
                    if (v.IsNull || v.Db == this) continue;
                    ObjectId mapped;
                    DBObject target = v.Db.Lookup(v.H);
                    if (mapping.Map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
                    else if (target is LayerTableRecord)
                    {
                        string name = ((LayerTableRecord)target).Name;
                        if (!lt.Has(name))
                        {
                            var layer = (LayerTableRecord)target.ShallowCopy();
                            layer.db = null;
                            lt.Add(layer);
                        }
                        mapping.Map[v] = lt[name];
                        f.SetValue(c, lt[name]);
                    }
                    else if (target is TextStyleTableRecord)
                        f.SetValue(c, tst.Has(((TextStyleTableRecord)target).Name) ? tst[((TextStyleTableRecord)target).Name] : tst["Standard"]);
                    else f.SetValue(c, ObjectId.Null);
                }
            }
        }

        public void Dispose() { }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        internal string name = "";
        public string Name { get { return name; } set { name = value; } }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal List<ObjectId> records = new List<ObjectId>();

        private SymbolTableRecord Find(string name)
        {
            foreach (ObjectId id in records)
            {
                var r = db.Lookup(id.H) as SymbolTableRecord;
                if (r != null && !r.erased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)) return r;
            }
            return null;
        }

        public bool Has(string name) { return Find(name) != null; }
        public bool Has(ObjectId id) { return records.Contains(id) && !id.IsErased; }
        public ObjectId this[string name]
        {
            get
            {
                var r = Find(name);
                if (r == null) throw new KeyNotFoundException("eKeyNotFound " + name);
                return r.ObjectId;
            }
        }
        /// <summary>
        /// No duplicate check here: a second record with an existing name is added and lookups by
        /// name find the first, whereas the CAD throws eDuplicateRecordName.
        /// </summary>
        public ObjectId Add(SymbolTableRecord record)
        {
            Track();
            ObjectId id = db.Add(record, this);
            records.Add(id);
            return id;
        }
        public IEnumerator<ObjectId> GetEnumerator() { return records.Where(r => !r.IsErased).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BlockTable : SymbolTable { }
    public class LayerTable : SymbolTable { }
    public class TextStyleTable : SymbolTable { }
    public class TextStyleTableRecord : SymbolTableRecord { }

    public class LayerTableRecord : SymbolTableRecord
    {
        internal short colorIndex = 7;
        internal bool isOff;
        public Colors.Color Color
        {
            get { return Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, colorIndex); }
            // Only the index is kept: the color method is dropped, and the getter always reports
            // ByAci with the stored index, unlike the CAD.
            set { colorIndex = value.ColorIndex; }
        }
        public bool IsOff { get { return isOff; } set { isOff = value; } }
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        internal List<ObjectId> entities = new List<ObjectId>();
        internal ObjectId drawOrder;

        public ObjectId AppendEntity(Entity entity)
        {
            Track();
            ObjectId id = db.Add(entity, this);
            if (entity.layerId.IsNull) entity.layerId = db.Clayer;
            entities.Add(id);
            return id;
        }

        public bool HasAttributeDefinitions
        {
            get { return entities.Any(id => !id.IsErased && db.Lookup(id.H) is AttributeDefinition); }
        }

        public ObjectId DrawOrderTableId
        {
            get
            {
                if (drawOrder.IsNull) drawOrder = db.Add(new DrawOrderTable(), this);
                return drawOrder;
            }
        }

        public IEnumerator<ObjectId> GetEnumerator() { return entities.Where(e => !e.IsErased).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Draw order of a space: entities it lists are drawn last, in its order.</summary>
    public class DrawOrderTable : DBObject
    {
        internal List<ObjectId> order = new List<ObjectId>();

        public void MoveToTop(ObjectIdCollection ids)
        {
            Track();
            foreach (ObjectId id in ids) { order.Remove(id); order.Add(id); }
        }

        public ObjectIdCollection GetFullDrawOrder(byte honorSortentsMask)
        {
            var space = (BlockTableRecord)db.Lookup(owner);
            var result = new ObjectIdCollection();
            result.AddRange(space.Where(id => !order.Contains(id)));
            result.AddRange(order.Where(id => !id.IsErased));
            return result;
        }
    }

    public struct TypedValue
    {
        public short TypeCode { get; private set; }
        public object Value { get; private set; }
        public TypedValue(int typeCode, object value) : this() { TypeCode = (short)typeCode; Value = value; }
    }

    public class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        internal readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue value) { values.Add(value); }
        public TypedValue[] AsArray() { return values.ToArray(); }
        public IEnumerator<TypedValue> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public class Xrecord : DBObject
    {
        internal List<TypedValue> data = new List<TypedValue>();
        public ResultBuffer Data
        {
            get { return new ResultBuffer(data.ToArray()); }
            set { Track(); data = new List<TypedValue>(value.AsArray()); }
        }
    }

    public class DBDictionary : DBObject
    {
        internal Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string key) { ObjectId id; return entries.TryGetValue(key, out id) && !id.IsErased; }
        public ObjectId GetAt(string key)
        {
            if (!Contains(key)) throw new KeyNotFoundException("eKeyNotFound " + key);
            return entries[key];
        }
        public ObjectId SetAt(string key, DBObject value)
        {
            Track();
            if (value.db == null) db.Add(value, this);
            // An existing key is simply repointed here and its old object stays live, while the
            // CAD erases the object it replaces.
            entries[key] = value.ObjectId;
            return value.ObjectId;
        }
    }
}
