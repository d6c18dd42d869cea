// Stand-in for WMI (System.Management), which Mono does not implement: only what
// GenSerialNum.MyComputer calls. A Win32_DiskDrive query answers with the first disk's serial
// as Linux reports it (/sys/block/*/device/serial or /dev/disk/by-id), else /etc/machine-id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;
        internal ManagementObject(Dictionary<string, object> properties) { this.properties = properties; }
        public object this[string propertyName]
        {
            // An unknown property gives null here, unlike System.Management, which throws
            // ManagementException.
            get { object v; properties.TryGetValue(propertyName, out v); return v; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;
        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;
        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectCollection Get()
        {
            var result = new List<ManagementObject>();
            // Any query naming Win32_DiskDrive yields at most one disk, with only SerialNumber and
            // Index; WHERE clauses are ignored, and other queries give an empty collection.
            if (query.IndexOf("Win32_DiskDrive", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                string serial = DiskSerial();
                if (serial != null)
                    result.Add(new ManagementObject(new Dictionary<string, object> { { "SerialNumber", serial }, { "Index", 0 } }));
            }
            return new ManagementObjectCollection(result);
        }

        private static string DiskSerial()
        {
            try
            {
                foreach (string dir in Directory.GetDirectories("/sys/block").OrderBy(d => d))
                {
                    string name = Path.GetFileName(dir);
                    if (name.StartsWith("loop") || name.StartsWith("ram")) continue;
                    foreach (string f in new[] { "device/serial", "serial", "device/wwid" })
                    {
                        string p = Path.Combine(dir, f);
                        if (File.Exists(p) && File.ReadAllText(p).Trim() != "") return File.ReadAllText(p).Trim();
                    }
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            string id = "/etc/machine-id";
            return File.Exists(id) && File.ReadAllText(id).Trim() != "" ? File.ReadAllText(id).Trim() : null;
        }
    }
}
