// Stand-in for the GameDataEditor (GDE) runtime's dictionary extensions; not that library. Read a
// field of a data entry (as loaded by GDEDataManager.Init); TryGetCustom builds a data class from
// the entry with the given key.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && v is bool;
            result = found && (bool)v;
            return found;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && (v is int || v is double);
            result = found ? Convert.ToInt32(v) : 0;
            return found;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && (v is int || v is double);
            result = found ? Convert.ToSingle(v) : 0f;
            return found;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result)
        {
            object v;
            dict.TryGetValue(key, out v);
            result = v as string;
            return result != null;
        }

        // A colour is written [r, g, b, a], each 0..1.
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color result)
        {
            object v;
            List<object> c = dict.TryGetValue(key, out v) ? v as List<object> : null;
            result = c == null ? default(Color) : new Color(Convert.ToSingle(c[0]), Convert.ToSingle(c[1]), Convert.ToSingle(c[2]), Convert.ToSingle(c[3]));
            return c != null;
        }

        // Builds the data class for the entry named key. An entry that the file lacks is loaded from
        // its saved values only (LoadFromDict with null); no key gives null.
        public static bool TryGetCustom<TKey, TValue, TCustom>(this Dictionary<TKey, TValue> dict, TKey key, out TCustom result) where TCustom : IGDEData, new()
        {
            string dataKey = key as string;
            if (string.IsNullOrEmpty(dataKey))
            {
                result = null;
                return false;
            }
            TValue value;
            Dictionary<string, object> data = dict.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
            result = new TCustom();
            result.LoadFromDict(dataKey, data);
            return data != null;
        }

        // The field holds a list of entry keys.
        public static bool TryGetCustomList<TKey, TValue, TCustom>(this Dictionary<TKey, TValue> dict, TKey key, out List<TCustom> result) where TCustom : IGDEData, new()
        {
            TValue value;
            List<object> keys = dict.TryGetValue(key, out value) ? value as List<object> : null;
            if (keys == null)
            {
                result = null;
                return false;
            }
            result = new List<TCustom>();
            foreach (object k in keys)
            {
                TCustom item;
                GDEDataManager.DataDictionary.TryGetCustom((string)k, out item);
                result.Add(item);
            }
            return true;
        }
    }
}
