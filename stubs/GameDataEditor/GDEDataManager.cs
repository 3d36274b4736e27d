// Stand-in for the GameDataEditor (GDE) runtime's GDEDataManager; not that library. Init reads the
// data file (a TextAsset from Resources, JSON): one object per data key, holding "_gdeSchema" (the
// schema name) and the field values. A custom field holds another entry's key, a custom list a list
// of keys, a Color [r, g, b, a]. Set* saves to PlayerPrefs under the key the data classes build
// ("<dataKey>_<field>"); Get* returns the saved value if there is one, else the given default (the
// file's value); ResetToDefault forgets the saved value.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        const string SchemaKey = "_gdeSchema";

        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        static GDEDataManager()
        {
            Host.Resetting += () => dataDictionary = new Dictionary<string, object>();
        }

        // Every data entry by key: each value is that entry's Dictionary<string, object> of fields.
        public static Dictionary<string, object> DataDictionary { get { return dataDictionary; } }

        // The file is read as plain JSON; encrypted is not used here.
        public static bool Init(string dataFilePath, bool encrypted)
        {
            TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("GDE: no data file " + dataFilePath);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
                dataDictionary = (Dictionary<string, object>)FromJson(doc.RootElement);
            return true;
        }

        static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = FromJson(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(FromJson(x));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? (object)i : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            dataDictionary.TryGetValue(key, out value);
            data = value as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (KeyValuePair<string, object> p in dataDictionary)
            {
                Dictionary<string, object> data = p.Value as Dictionary<string, object>;
                object s;
                if (data != null && data.TryGetValue(SchemaKey, out s) && (string)s == schema) dataKeys.Add(p.Key);
            }
            return dataKeys.Count > 0;
        }

        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultVal;
        }

        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }

        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }

        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }

        public static Color GetColor(string key, Color defaultVal)
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            string[] c = PlayerPrefs.GetString(key).Split(',');
            return new Color(ParseFloat(c[0]), ParseFloat(c[1]), ParseFloat(c[2]), ParseFloat(c[3]));
        }

        public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            T data;
            dataDictionary.TryGetCustom(PlayerPrefs.GetString(key), out data);
            return data;
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            List<T> list = new List<T>();
            string saved = PlayerPrefs.GetString(key);
            if (saved.Length == 0) return list;
            foreach (string dataKey in saved.Split(','))
            {
                T data;
                dataDictionary.TryGetCustom(dataKey, out data);
                list.Add(data);
            }
            return list;
        }

        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }

        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }

        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }

        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val); }

        public static void SetColor(string key, Color val)
        {
            PlayerPrefs.SetString(key, string.Join(",", FloatText(val.r), FloatText(val.g), FloatText(val.b), FloatText(val.a)));
        }

        // A custom value is saved as the key of the entry it points at ("" for none).
        public static void SetCustom<T>(string key, T val) where T : IGDEData
        {
            PlayerPrefs.SetString(key, val == null ? "" : val.Key);
        }

        public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
        {
            List<string> keys = new List<string>();
            foreach (T data in val) keys.Add(data.Key);
            PlayerPrefs.SetString(key, string.Join(",", keys));
        }

        static string FloatText(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
