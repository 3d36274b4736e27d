/*
 * Holds one level's saved data: the unlock flag, best stars, three mission strings, weather and
 * the initial people count. Each setter writes a changed value through GDEDataManager under the
 * name record key, underscore, field name, and an unchanged value writes nothing. Loading takes
 * values from a dictionary first and then lets saved values under the same names override them. A
 * null dictionary loads only saved data on top of the current fields.
 */
namespace GameDataEditor
{
    using UnityEngine;
    using System.Collections.Generic;
    using System;

    [System.Serializable]
    public class GDELevelDataData: IGDEData {

        #region SERIALIZED FIELDS
        /// <summary>
        /// Loading fills these backing fields directly, so loading never writes anything back.
        /// </summary>
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private int _nowStars;
        [SerializeField]
        private string _mission1;
        [SerializeField]
        private string _mission2;
        [SerializeField]
        private string _mission3;
        [SerializeField]
        private int _weather;
        [SerializeField]
        private int _initPeopleCount;
        #endregion

        #region CONSTRUCTOR
        public GDELevelDataData() {
            _key = string.Empty;
        }
        /// <summary>
        /// The key prefixes every saved name; for example, key L3 stores the stars as L3_nowStars.
        /// </summary>
        public GDELevelDataData(string key) {
            _key = key;
        }
        #endregion

        #region SAVE KEYS CACHE
        /// <summary>
        /// Each of these names is a dictionary key and also the suffix of a saved name.
        /// </summary>
        private static string isunlcokKey = "isunlcok";private static string nowStarsKey = "nowStars";private static string mission1Key = "mission1";private static string mission2Key = "mission2";private static string mission3Key = "mission3";private static string weatherKey = "weather";private static string initPeopleCountKey = "initPeopleCount";
        #endregion

        #region PUBLIC PROPERTIES

        public bool isunlcok {
            get{
            return _isunlcok;
            }
            set {
                // Setting an equal value is skipped, so it writes nothing.
                if (_isunlcok != value) {
                    _isunlcok = value;
                    // With key L3, setting true saves the bool under L3_isunlcok.
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        public int nowStars {
            get{
            return _nowStars;
            }
            set {
                if (_nowStars != value) {
                    _nowStars = value;
                    // CarParkGameRule only ever raises this value through Mathf.Max, so a save
                    // happens only when a better star count is reached.
                    GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
                }
            }
        }

        public string mission1 {
            get{
            return _mission1;
            }
            set {
                // Strings compare by value, so an equal string is skipped, while a change between
                // null and a non-null value still counts and is saved.
                if (_mission1 != value) {
                    _mission1 = value;
                    GDEDataManager.SetString(_key + "_" + mission1Key, _mission1);
                }
            }
        }

        public string mission2 {
            get{
            return _mission2;
            }
            set {
                if (_mission2 != value) {
                    _mission2 = value;
                    GDEDataManager.SetString(_key + "_" + mission2Key, _mission2);
                }
            }
        }

        public string mission3 {
            get{
            return _mission3;
            }
            set {
                if (_mission3 != value) {
                    _mission3 = value;
                    GDEDataManager.SetString(_key + "_" + mission3Key, _mission3);
                }
            }
        }

        public int weather {
            get{
            return _weather;
            }
            set {
                if (_weather != value) {
                    _weather = value;
                    GDEDataManager.SetInt(_key + "_" + weatherKey, _weather);
                }
            }
        }

        public int initPeopleCount {
            get{
            return _initPeopleCount;
            }
            set {
                if (_initPeopleCount != value) {
                    _initPeopleCount = value;
                    GDEDataManager.SetInt(_key + "_" + initPeopleCountKey, _initPeopleCount);
                }
            }
        }

    #endregion
        #region DATA LOADING


        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict) {
            _key = dataKey;
            if (dict == null) { //Error, requested data was not found in DataCollection, try loading saved version.
                LoadFromSavedData(dataKey);
                return;
            }
            // Dictionary values go straight into the backing fields and bypass the setters, so
            // nothing is saved at this step.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(nowStarsKey, out _nowStars);
            dict.TryGetString(mission1Key, out _mission1);
            dict.TryGetString(mission2Key, out _mission2);
            dict.TryGetString(mission3Key, out _mission3);
            dict.TryGetInt(weatherKey, out _weather);
            dict.TryGetInt(initPeopleCountKey, out _initPeopleCount);
            // Saved values then override the dictionary values. Each getter receives the field's
            // current value as its fallback, so a field keeps its dictionary value only when
            // nothing is saved under its name.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey) {
            _key = dataKey;
            // For example, a dictionary nowStars of 0 and a saved L3_nowStars of 2 leave _nowStars
            // at 2.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
            _mission1 = GDEDataManager.GetString(_key + "_" + mission1Key, _mission1);
            _mission2 = GDEDataManager.GetString(_key + "_" + mission2Key, _mission2);
            _mission3 = GDEDataManager.GetString(_key + "_" + mission3Key, _mission3);
            _weather = GDEDataManager.GetInt(_key + "_" + weatherKey, _weather);
            _initPeopleCount = GDEDataManager.GetInt(_key + "_" + initPeopleCountKey, _initPeopleCount);
        }
        #endregion

    }
}
