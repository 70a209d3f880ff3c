// Stand-in for the maker's PLC engine (which cannot be had): the in-memory tag store that
// simulates the PLCs' memory. One value per signal row, keyed by TagID and looked up by
// (TagTypeCodeID, 工位号).
using System;
using System.Collections.Generic;
using System.Globalization;
using DeviceDriver_BasicData;

namespace MesWork.MesCore
{
    public static class TagStore
    {
        private class Entry
        {
            public TagFormat Tag;      // 信号定义（Value 不用）
            public object Value;       // 当前值
            public object ScanValue;   // 扫描线程上次看到的值
        }

        private static readonly object _lock = new object();
        private static List<Entry> _list = new List<Entry>();
        private static Dictionary<string, Entry> _byKey = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        private static string Key(int tagTypeCodeID, string opName)
        {
            return tagTypeCodeID + "|" + (opName ?? "").Trim();
        }

        /// <summary>用新的信号清单替换整个存储，值按类型取初值。TagID 或 (代码,工位) 重复时抛异常，原存储不变。</summary>
        public static void Load(IEnumerable<TagFormat> tags)
        {
            var list = new List<Entry>();
            var byKey = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);
            var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (TagFormat t in tags)
            {
                if (!ids.Add(t.TagID))
                    throw new ArgumentException("TagID重复：" + t.TagID);
                string key = Key(t.TagTypeCodeID, t.OpName);
                if (byKey.ContainsKey(key))
                    throw new ArgumentException("信号重复：" + t.OpName + " " + t.TagTypeCodeID + "（" + t.TagID + "）");
                object init = DefaultValue(t.TagTypeID);
                var e = new Entry { Tag = t.Copy(), Value = init, ScanValue = init };
                e.Tag.Value = null;
                list.Add(e);
                byKey[key] = e;
            }
            lock (_lock)
            {
                _list = list;
                _byKey = byKey;
            }
        }

        public static int Count
        {
            get { lock (_lock) return _list.Count; }
        }

        public static object DefaultValue(EnumTagTypeID type)
        {
            switch (type)
            {
                case EnumTagTypeID.B: return false;
                case EnumTagTypeID.I: return 0;
                case EnumTagTypeID.R: return 0.0;
                default: return "";
            }
        }

        /// <summary>把值转换成信号的类型；不能转换时抛异常。</summary>
        public static object ConvertValue(EnumTagTypeID type, object value)
        {
            switch (type)
            {
                case EnumTagTypeID.B:
                    if (value is string)
                    {
                        string s = ((string)value).Trim();
                        if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                        if (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                        throw new FormatException("不是布尔值：" + s);
                    }
                    return Convert.ToBoolean(value);
                case EnumTagTypeID.I:
                    return Convert.ToInt32(value is string ? ((string)value).Trim() : value);
                case EnumTagTypeID.R:
                    return Convert.ToDouble(value is string ? ((string)value).Trim() : value, CultureInfo.InvariantCulture);
                default:
                    return value == null ? "" : value.ToString();
            }
        }

        private static Entry Find(int tagTypeCodeID, string opName)
        {
            Entry e;
            if (!_byKey.TryGetValue(Key(tagTypeCodeID, opName), out e))
                throw new KeyNotFoundException("不存在该信号：工位[" + opName + "] TagTypeCodeID[" + tagTypeCodeID + "]");
            return e;
        }

        public static object Read(int tagTypeCodeID, string opName)
        {
            lock (_lock)
                return Find(tagTypeCodeID, opName).Value;
        }

        public static void Write(int tagTypeCodeID, string opName, object value)
        {
            lock (_lock)
            {
                Entry e = Find(tagTypeCodeID, opName);
                e.Value = ConvertValue(e.Tag.TagTypeID, value);
            }
        }

        /// <summary>信号及当前值的副本；opName 为 null 时取全部工位，按加载顺序。</summary>
        public static List<TagFormat> Snapshot(string opName)
        {
            var result = new List<TagFormat>();
            lock (_lock)
            {
                foreach (Entry e in _list)
                {
                    if (opName != null && !string.Equals(e.Tag.OpName, opName.Trim(), StringComparison.OrdinalIgnoreCase))
                        continue;
                    TagFormat t = e.Tag.Copy();
                    t.Value = e.Value;
                    result.Add(t);
                }
            }
            return result;
        }

        /// <summary>把所有当前值记为"已扫描"（扫描开始时的基准）。</summary>
        public static void MarkAllScanned()
        {
            lock (_lock)
                foreach (Entry e in _list)
                    e.ScanValue = e.Value;
        }

        /// <summary>返回自上次扫描以来值变化了的信号（含新值），并记下这次看到的值。</summary>
        public static List<TagFormat> ScanChanges()
        {
            var changed = new List<TagFormat>();
            lock (_lock)
            {
                foreach (Entry e in _list)
                {
                    if (Equals(e.Value, e.ScanValue))
                        continue;
                    e.ScanValue = e.Value;
                    TagFormat t = e.Tag.Copy();
                    t.Value = e.Value;
                    changed.Add(t);
                }
            }
            return changed;
        }
    }
}
