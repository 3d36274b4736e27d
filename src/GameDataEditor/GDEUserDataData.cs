/*
 * Holds the player's saved record: money, the current level index, the current scene name, a
 * skip-level counter and two free-mode settings. Setters save a changed value through
 * GDEDataManager under the name record key, underscore, field name, and an unchanged value writes
 * nothing. LoadFromDict copies dictionary values into the backing fields and then lays over them
 * whatever is saved under the same names. A null dictionary loads saved data alone on top of the
 * current fields.
 */
namespace GameDataEditor
{
    using UnityEngine;
    using System.Collections.Generic;
    using System;

    [System.Serializable]
    public class GDEUserDataData: IGDEData {

        #region SERIALIZED FIELDS
        /// <summary>
        /// Loading fills these fields directly, so it never triggers a save.
        /// </summary>
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _nowlevel;
        [SerializeField]
        private string _nowScene;
        [SerializeField]
        private int _forbiddenSkipLevelCount;
        [SerializeField]
        private int _freeModeInitPeopleCount;
        [SerializeField]
        private int _freeModeCheckPointReward;
        #endregion

        #region CONSTRUCTOR
        public GDEUserDataData() {
            _key = string.Empty;
        }
        /// <summary>
        /// The key prefixes each stored name; for example, key User saves money as User_money.
        /// </summary>
        public GDEUserDataData(string key) {
            _key = key;
        }
        #endregion

        #region SAVE KEYS CACHE
        /// <summary>
        /// Each of these names is a dictionary key and also the suffix of a saved name.
        /// </summary>
        private static string moneyKey = "money";private static string nowlevelKey = "nowlevel";private static string nowSceneKey = "nowScene";private static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";private static string freeModeInitPeopleCountKey = "freeModeInitPeopleCount";private static string freeModeCheckPointRewardKey = "freeModeCheckPointReward";
        #endregion

        #region PUBLIC PROPERTIES

        public int money {
            get{
            return _money;
            }
            set {
                // CarParkGameRule adds its win bonus here, so every win saves the new total at
                // once; for example, 500 plus a bonus of 337 stores 837.
                if (_money != value) {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }

        public int nowlevel {
            get{
            return _nowlevel;
            }
            set {
                // CarParkGameRule uses this to pick the current level's data and the next level at
                // nowlevel + 1.
                if (_nowlevel != value) {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
                }
            }
        }

        public string nowScene {
            get{
            return _nowScene;
            }
            set {
                // Compared by value; replacing a scene name with null counts as a change and is
                // saved.
                if (_nowScene != value) {
                    _nowScene = value;
                    GDEDataManager.SetString(_key + "_" + nowSceneKey, _nowScene);
                }
            }
        }

        public int forbiddenSkipLevelCount {
            get{
            return _forbiddenSkipLevelCount;
            }
            set {
                if (_forbiddenSkipLevelCount != value) {
                    _forbiddenSkipLevelCount = value;
                    GDEDataManager.SetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
                }
            }
        }

        public int freeModeInitPeopleCount {
            get{
            return _freeModeInitPeopleCount;
            }
            set {
                if (_freeModeInitPeopleCount != value) {
                    _freeModeInitPeopleCount = value;
                    GDEDataManager.SetInt(_key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount);
                }
            }
        }

        public int freeModeCheckPointReward {
            get{
            return _freeModeCheckPointReward;
            }
            set {
                if (_freeModeCheckPointReward != value) {
                    _freeModeCheckPointReward = value;
                    GDEDataManager.SetInt(_key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward);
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
            // Values bypass the setters, so reading from the dictionary saves nothing.
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
            dict.TryGetString(nowSceneKey, out _nowScene);
            dict.TryGetInt(forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
            dict.TryGetInt(freeModeInitPeopleCountKey, out _freeModeInitPeopleCount);
            dict.TryGetInt(freeModeCheckPointRewardKey, out _freeModeCheckPointReward);
            // Runs last so that saved values win; each getter receives the field's current value
            // as its fallback, so the dictionary value stays only where no save exists.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey) {
            _key = dataKey;
            // For example, a dictionary money of 0 with a saved User_money of 837 leaves _money at
            // 837.
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
            _nowScene = GDEDataManager.GetString(_key + "_" + nowSceneKey, _nowScene);
            _forbiddenSkipLevelCount = GDEDataManager.GetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
            _freeModeInitPeopleCount = GDEDataManager.GetInt(_key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount);
            _freeModeCheckPointReward = GDEDataManager.GetInt(_key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward);
        }
        #endregion

    }
}
