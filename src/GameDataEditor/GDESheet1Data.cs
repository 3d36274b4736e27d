/*
 * Holds one row made of an unlock flag, an integer hp and four float values, and keeps it in step
 * with GDEDataManager storage under record key + "_" + field key. LoadFromDict reads the fields
 * from a dictionary and then from saved entries, and setters write back only on change. The Reset
 * methods call ResetToDefault and then re-read from the dictionary GDEDataManager.Get returns,
 * with ResetAll doing this for all six keys before a full reload.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDESheet1Data : IGDEData
    {
        public GDESheet1Data()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Only stores the key; fields stay at their type defaults until a load method runs.
        /// </summary>
        public GDESheet1Data(string key)
        {
            _key = key;
        }

        /// <summary>
        /// The class is not marked [Serializable] and these private fields carry no
        /// [SerializeField], so Unity's serializer does not store them and their values come only
        /// from the load methods and setters.
        /// </summary>
        private bool 	_isunlcok;
        private int 	_hp;
        private float 	_Time;
        private float 	_g3st;
        private float 	_g2st;
        private float 	_g1st;

        /// <summary>
        /// Each string is both the dictionary entry name and the storage-key suffix; for a record
        /// keyed "Row1", hp is stored as "Row1_hp".
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string hpKey = "hp";
        private static string TimeKey = "Time";
        private static string g3stKey = "g3st";
        private static string g2stKey = "g2st";
        private static string g1stKey = "g1st";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                if(_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" +  isunlcokKey, _isunlcok);
                }
            }
        }

        public int hp
        {
            get
            {
                return _hp;
            }
            set
            {
                if(_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt(_key + "_" +  hpKey, _hp);
                }
            }
        }

        /// <summary>
        /// Inside this class the simple name Time binds to this property, so UnityEngine's Time
        /// class would need its full name here.
        /// </summary>
        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                if(_Time != value)
                {
                    _Time = value;
                    // The write happens only after the exact float comparison finds a difference;
                    // assigning NaN always passes that check.
                    GDEDataManager.SetFloat(_key + "_" +  TimeKey, _Time);
                }
            }
        }

        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if(_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat(_key + "_" +  g3stKey, _g3st);
                }
            }
        }

        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if(_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat(_key + "_" +  g2stKey, _g2st);
                }
            }
        }

        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if(_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat(_key + "_" +  g1stKey, _g1st);
                }
            }
        }

        /// <summary>
        /// Sets the key first, then either reads only saved entries when the dictionary is null or
        /// reads the dictionary into the fields without using the setters.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(hpKey, out _hp);
            dict.TryGetFloat(TimeKey, out _Time);
            dict.TryGetFloat(g3stKey, out _g3st);
            dict.TryGetFloat(g2stKey, out _g2st);
            dict.TryGetFloat(g1stKey, out _g1st);
            // Saved entries are read last, with each Get call receiving the dictionary value now
            // held in the field.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Reads all six fields from storage, giving each Get call the field's present value as its
        /// second argument.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" +  isunlcokKey, _isunlcok);
            _hp = GDEDataManager.GetInt(_key + "_" +  hpKey, _hp);
            _Time = GDEDataManager.GetFloat(_key + "_" +  TimeKey, _Time);
            _g3st = GDEDataManager.GetFloat(_key + "_" +  g3stKey, _g3st);
            _g2st = GDEDataManager.GetFloat(_key + "_" +  g2stKey, _g2st);
            _g1st = GDEDataManager.GetFloat(_key + "_" +  g1stKey, _g1st);
        }

        /// <summary>
        /// Calls ResetToDefault for this one key, then reloads only this field from a freshly
        /// fetched dictionary; assigning through the out parameter avoids calling SetBool.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(hpKey, out _hp);
        }

        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(TimeKey, out _Time);
        }

        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g3stKey, out _g3st);
        }

        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g2stKey, out _g2st);
        }

        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g1stKey, out _g1st);
        }

        /// <summary>
        /// Calls ResetToDefault for all six keys in its own order, then fetches the dictionary and
        /// reloads every field.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            GDEDataManager.ResetToDefault(_key, g3stKey);
            GDEDataManager.ResetToDefault(_key, g2stKey);
            GDEDataManager.ResetToDefault(_key, g1stKey);
            GDEDataManager.ResetToDefault(_key, hpKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict ends in LoadFromSavedData, so saved entries are read again after the
            // reset; a null dictionary leads to reading only saved entries.
            LoadFromDict(_key, dict);
        }
    }
}
