// Stand-in for the GameDataEditor (GDE) runtime's IGDEData; not that library. The base of the
// game's generated GDE*Data classes: a data entry known by its key.
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        [SerializeField]
        protected string _key;

        public string Key { get { return _key; } }

        // dict holds the entry's field values from the data file (null when the file has no such entry).
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

        // Reads the values saved in PlayerPrefs over the ones already loaded.
        public abstract void LoadFromSavedData(string dataKey);
    }
}
