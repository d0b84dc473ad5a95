// Stand-in for WMI (System.Management), which Mono does not implement: only the members that
// WmiDeviceEventManager calls. Each WMI class is a folder under the directory named by the
// environment variable DALLEREX_WMI_ROOT, and each entry in that folder is an instance of the
// class, whose DeviceID is the entry's full path and whose PNPDeviceID is the entry's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public enum CimType
    {
        String = 8,
        Object = 13
    }

    public class ConnectionOptions
    {
        /// <summary>
        /// Setting this has no effect in this stub; in System.Management it enables the user's
        /// privileges on the connection.
        /// </summary>
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path is ignored and nothing is connected, unlike System.Management, where the scope
        /// names the WMI namespace queries run against.
        /// </summary>
        public ManagementScope(string path)
        {
            Options = new ConnectionOptions();
        }

        public ConnectionOptions Options { get; set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }

        // The class a "SELECT * FROM X" query names.
        internal string ClassName
        {
            get { return Regex.Match(QueryString, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value; }
        }
    }

    public class WqlEventQuery
    {
        public string EventClassName { get; set; }

        public TimeSpan WithinInterval { get; set; }

        public string Condition { get; set; }

        public string QueryString
        {
            get
            {
                return "select * from " + EventClassName + " within " + WithinInterval.TotalSeconds + " where " + Condition;
            }
        }

        // The class a "TargetInstance ISA 'X'" condition names.
        internal string TargetClassName
        {
            get { return Regex.Match(Condition ?? "", @"ISA\s+'(\w+)'", RegexOptions.IgnoreCase).Groups[1].Value; }
        }
    }

    public class ManagementPath
    {
        public ManagementPath(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value, string origin)
        {
            Name = name;
            Value = value;
            Origin = origin;
        }

        public string Name { get; }

        public object Value { get; }

        public string Origin { get; }

        public CimType Type
        {
            get { return Value is ManagementBaseObject ? CimType.Object : CimType.String; }
        }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> _properties = new List<PropertyData>();

        internal void Add(PropertyData property)
        {
            _properties.Add(property);
        }

        public PropertyData this[string propertyName]
        {
            get { return _properties.First(p => p.Name == propertyName); }
        }

        public IEnumerator GetEnumerator()
        {
            return _properties.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        internal ManagementBaseObject(string className)
        {
            ClassPath = new ManagementPath(className);
            Properties = new PropertyDataCollection();
        }

        public ManagementPath ClassPath { get; }

        public PropertyDataCollection Properties { get; }

        // The instance that a folder entry stands for.
        internal static ManagementBaseObject ForEntry(string className, string entry)
        {
            var instance = new ManagementBaseObject(className);
            instance.Properties.Add(new PropertyData("DeviceID", entry, className));
            instance.Properties.Add(new PropertyData("PNPDeviceID", System.IO.Path.GetFileName(entry), className));
            return instance;
        }

        // The full paths of the entries in the folder of a class; none when the folder is absent.
        internal static string[] ListEntries(string className)
        {
            string root = Environment.GetEnvironmentVariable("DALLEREX_WMI_ROOT") ?? "";
            string folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, className));
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            var entries = Directory.GetFileSystemEntries(folder);
            Array.Sort(entries, StringComparer.Ordinal);
            return entries;
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(IEnumerable<ManagementBaseObject> objects)
        {
            _objects = objects.ToList();
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            _objects.Clear();
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly ObjectQuery _query;

        /// <summary>
        /// The scope is ignored, and Get returns every entry of the class after FROM without
        /// applying any WHERE clause, unlike WMI, which filters on it.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            _query = query;
        }

        public ManagementObjectCollection Get()
        {
            string className = _query.ClassName;
            return new ManagementObjectCollection(
                ManagementBaseObject.ListEntries(className).Select(e => ManagementBaseObject.ForEntry(className, e)));
        }

        // Holds no handle: each Get lists the folder anew.
        public void Dispose()
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; }
    }

    public class ManagementEventWatcher
    {
        private readonly WqlEventQuery _query;
        private Timer _timer;
        private HashSet<string> _known;

        public ManagementEventWatcher(ManagementScope scope, WqlEventQuery query)
        {
            _query = query;
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            _known = new HashSet<string>(ManagementBaseObject.ListEntries(_query.TargetClassName));
            // Events come from polling the class folder every WithinInterval, unlike WMI, where
            // the watcher subscribes to the query. EventClassName is ignored, so both creation and
            // deletion events are raised whatever event class the query names.
            _timer = new Timer(Poll, null, _query.WithinInterval, _query.WithinInterval);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        // Compares the folder with what it held at the last look, raising an event for each entry
        // that came or went.
        private void Poll(object state)
        {
            lock (this)
            {
                string className = _query.TargetClassName;
                var now = new HashSet<string>(ManagementBaseObject.ListEntries(className));
                foreach (string entry in now.Where(e => !_known.Contains(e)))
                {
                    Raise("__InstanceCreationEvent", className, entry);
                }
                foreach (string entry in _known.Where(e => !now.Contains(e)))
                {
                    Raise("__InstanceDeletionEvent", className, entry);
                }
                _known = now;
            }
        }

        private void Raise(string eventClassName, string className, string entry)
        {
            var newEvent = new ManagementBaseObject(eventClassName);
            newEvent.Properties.Add(new PropertyData("TargetInstance", ManagementBaseObject.ForEntry(className, entry), eventClassName));
            EventArrived?.Invoke(this, new EventArrivedEventArgs(newEvent));
        }
    }
}
