/*
 * Holds one scene record's settings and keeps them in step with GDEDataManager storage: an unlock
 * flag, two integers, a light level, a set of asset and text strings, and two colors. Each field
 * is stored under the record key, an underscore and the field's key string, so record "Scene01"
 * stores money as "Scene01_money". LoadFromDict fills the fields from a dictionary and then calls
 * LoadFromSavedData to read saved entries over them. Setters write back only when a value changes,
 * and the Reset methods call ResetToDefault and then re-read fields from the dictionary
 * GDEDataManager.Get returns.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Marking the class serializable, together with [SerializeField] on the private fields below,
    /// lets Unity's serializer store these private fields with the object.
    /// </summary>
    [System.Serializable]
    public class GDESceneDataData : IGDEData
    {
        /// <summary>
        /// Leaves the record key empty, so until a load method sets one, every storage key is just
        /// an underscore plus the field key, for example "_money".
        /// </summary>
        public GDESceneDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Only stores the key; no storage is read here, so fields keep their type defaults (false,
        /// 0, null strings, all-zero colors) until LoadFromDict or LoadFromSavedData runs.
        /// </summary>
        public GDESceneDataData(string key)
        {
            _key = key;
        }

        /// <summary>
        /// Backing fields hold the working values; LoadFromDict, LoadFromSavedData and the Reset
        /// methods assign them directly, so those paths never trigger the Set calls made by the
        /// properties.
        /// </summary>
        [SerializeField]
        private bool 	_isunlcok;
        [SerializeField]
        private int 	_money;
        [SerializeField]
        private int 	_itemSkin;
        [SerializeField]
        private float 	_light;
        [SerializeField]
        private string 	_sceneName;
        [SerializeField]
        private string 	_usd;
        [SerializeField]
        private string 	_paykey;
        [SerializeField]
        private string 	_viewImage;
        [SerializeField]
        private string 	_roadTexture;
        [SerializeField]
        private string 	_cliffTexture;
        [SerializeField]
        private string 	_groundTexture;
        [SerializeField]
        private string 	_twoTexture;
        [SerializeField]
        private string 	_bottomTexture;
        [SerializeField]
        private string 	_skymat;
        [SerializeField]
        private string 	_info;
        [SerializeField]
        private string 	_sceneShowName;
        [SerializeField]
        private Color 		_lightColor;
        [SerializeField]
        private Color 		_skyColor;

        /// <summary>
        /// Each key string serves twice: as the entry name looked up in the dictionary passed to
        /// LoadFromDict and fetched by the Reset methods, and as the suffix of the storage key
        /// after the record key and an underscore. Changing one string changes both lookups
        /// together, and existing saved entries under the old name would no longer be read.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";
        private static string itemSkinKey = "itemSkin";
        private static string lightKey = "light";
        private static string sceneNameKey = "sceneName";
        private static string usdKey = "usd";
        private static string paykeyKey = "paykey";
        private static string viewImageKey = "viewImage";
        private static string roadTextureKey = "roadTexture";
        private static string cliffTextureKey = "cliffTexture";
        private static string groundTextureKey = "groundTexture";
        private static string twoTextureKey = "twoTexture";
        private static string bottomTextureKey = "bottomTexture";
        private static string skymatKey = "skymat";
        private static string infoKey = "info";
        private static string sceneShowNameKey = "sceneShowName";
        private static string lightColorKey = "lightColor";
        private static string skyColorKey = "skyColor";

        /// <summary>
        /// Every property follows the same pattern: the getter returns the field, and the setter
        /// updates the field and calls the matching GDEDataManager Set method only when the new
        /// value differs, so assigning the current value again writes nothing.
        /// </summary>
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
                    // The storage key is composed from the current _key, so a property set before
                    // a load method assigns the key is written under "_isunlcok" rather than under
                    // the record's own prefix.
                    GDEDataManager.SetBool(_key + "_" +  isunlcokKey, _isunlcok);
                }
            }
        }

        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if(_money != value)
                {
                    _money = value;
                    // Money and itemSkin share SetInt, and only their key suffixes keep their
                    // entries apart within one record.
                    GDEDataManager.SetInt(_key + "_" +  moneyKey, _money);
                }
            }
        }

        public int itemSkin
        {
            get
            {
                return _itemSkin;
            }
            set
            {
                if(_itemSkin != value)
                {
                    _itemSkin = value;
                    GDEDataManager.SetInt(_key + "_" +  itemSkinKey, _itemSkin);
                }
            }
        }

        public float light
        {
            get
            {
                return _light;
            }
            set
            {
                // Float comparison here is exact, so any tiny difference causes a write; a NaN
                // value never equals itself, so assigning NaN passes this check and calls SetFloat
                // on every assignment.
                if(_light != value)
                {
                    _light = value;
                    GDEDataManager.SetFloat(_key + "_" +  lightKey, _light);
                }
            }
        }

        public string sceneName
        {
            get
            {
                return _sceneName;
            }
            set
            {
                // C# string != compares contents, so an equal string built elsewhere causes no
                // write; null and the empty string count as different values, so switching between
                // them does write.
                if(_sceneName != value)
                {
                    _sceneName = value;
                    GDEDataManager.SetString(_key + "_" +  sceneNameKey, _sceneName);
                }
            }
        }

        public string usd
        {
            get
            {
                return _usd;
            }
            set
            {
                if(_usd != value)
                {
                    _usd = value;
                    GDEDataManager.SetString(_key + "_" +  usdKey, _usd);
                }
            }
        }

        public string paykey
        {
            get
            {
                return _paykey;
            }
            set
            {
                if(_paykey != value)
                {
                    _paykey = value;
                    GDEDataManager.SetString(_key + "_" +  paykeyKey, _paykey);
                }
            }
        }

        public string viewImage
        {
            get
            {
                return _viewImage;
            }
            set
            {
                if(_viewImage != value)
                {
                    _viewImage = value;
                    GDEDataManager.SetString(_key + "_" +  viewImageKey, _viewImage);
                }
            }
        }

        public string roadTexture
        {
            get
            {
                return _roadTexture;
            }
            set
            {
                if(_roadTexture != value)
                {
                    _roadTexture = value;
                    GDEDataManager.SetString(_key + "_" +  roadTextureKey, _roadTexture);
                }
            }
        }

        public string cliffTexture
        {
            get
            {
                return _cliffTexture;
            }
            set
            {
                if(_cliffTexture != value)
                {
                    _cliffTexture = value;
                    GDEDataManager.SetString(_key + "_" +  cliffTextureKey, _cliffTexture);
                }
            }
        }

        public string groundTexture
        {
            get
            {
                return _groundTexture;
            }
            set
            {
                if(_groundTexture != value)
                {
                    _groundTexture = value;
                    GDEDataManager.SetString(_key + "_" +  groundTextureKey, _groundTexture);
                }
            }
        }

        public string twoTexture
        {
            get
            {
                return _twoTexture;
            }
            set
            {
                if(_twoTexture != value)
                {
                    _twoTexture = value;
                    GDEDataManager.SetString(_key + "_" +  twoTextureKey, _twoTexture);
                }
            }
        }

        public string bottomTexture
        {
            get
            {
                return _bottomTexture;
            }
            set
            {
                if(_bottomTexture != value)
                {
                    _bottomTexture = value;
                    GDEDataManager.SetString(_key + "_" +  bottomTextureKey, _bottomTexture);
                }
            }
        }

        public string skymat
        {
            get
            {
                return _skymat;
            }
            set
            {
                if(_skymat != value)
                {
                    _skymat = value;
                    GDEDataManager.SetString(_key + "_" +  skymatKey, _skymat);
                }
            }
        }

        public string info
        {
            get
            {
                return _info;
            }
            set
            {
                if(_info != value)
                {
                    _info = value;
                    GDEDataManager.SetString(_key + "_" +  infoKey, _info);
                }
            }
        }

        public string sceneShowName
        {
            get
            {
                return _sceneShowName;
            }
            set
            {
                if(_sceneShowName != value)
                {
                    _sceneShowName = value;
                    GDEDataManager.SetString(_key + "_" +  sceneShowNameKey, _sceneShowName);
                }
            }
        }

        public Color lightColor
        {
            get
            {
                return _lightColor;
            }
            set
            {
                // Colors go through Color's != operator before SetColor is called, using the same
                // record key + "_" + field key scheme as every other setter.
                if(_lightColor != value)
                {
                    _lightColor = value;
                    GDEDataManager.SetColor(_key + "_" +  lightColorKey, _lightColor);
                }
            }
        }

        public Color skyColor
        {
            get
            {
                return _skyColor;
            }
            set
            {
                if(_skyColor != value)
                {
                    _skyColor = value;
                    GDEDataManager.SetColor(_key + "_" +  skyColorKey, _skyColor);
                }
            }
        }

        /// <summary>
        /// The record key is set before the null check so that both branches compose storage keys
        /// from dataKey.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Dictionary entries go straight into the fields through the out parameters, bypassing
            // the setters, so loading never writes values back to storage.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(itemSkinKey, out _itemSkin);
            dict.TryGetFloat(lightKey, out _light);
            dict.TryGetString(sceneNameKey, out _sceneName);
            dict.TryGetString(usdKey, out _usd);
            dict.TryGetString(paykeyKey, out _paykey);
            dict.TryGetString(viewImageKey, out _viewImage);
            dict.TryGetString(roadTextureKey, out _roadTexture);
            dict.TryGetString(cliffTextureKey, out _cliffTexture);
            dict.TryGetString(groundTextureKey, out _groundTexture);
            dict.TryGetString(twoTextureKey, out _twoTexture);
            dict.TryGetString(bottomTextureKey, out _bottomTexture);
            dict.TryGetString(skymatKey, out _skymat);
            dict.TryGetString(infoKey, out _info);
            dict.TryGetString(sceneShowNameKey, out _sceneShowName);
            dict.TryGetColor(lightColorKey, out _lightColor);
            dict.TryGetColor(skyColorKey, out _skyColor);
            // Runs last so saved entries are read over the dictionary values: each Get call in
            // LoadFromSavedData receives the field's current value, which at this point is the one
            // just taken from the dictionary.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Reads every field from storage under record key + "_" + field key, passing the field's
        /// present value as each Get call's second argument. When called on its own, as
        /// LoadFromDict does for a null dictionary, that present value is whatever the fields
        /// already hold, such as type defaults on a new object.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" +  isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key + "_" +  moneyKey, _money);
            _itemSkin = GDEDataManager.GetInt(_key + "_" +  itemSkinKey, _itemSkin);
            _light = GDEDataManager.GetFloat(_key + "_" +  lightKey, _light);
            _sceneName = GDEDataManager.GetString(_key + "_" +  sceneNameKey, _sceneName);
            _usd = GDEDataManager.GetString(_key + "_" +  usdKey, _usd);
            _paykey = GDEDataManager.GetString(_key + "_" +  paykeyKey, _paykey);
            _viewImage = GDEDataManager.GetString(_key + "_" +  viewImageKey, _viewImage);
            _roadTexture = GDEDataManager.GetString(_key + "_" +  roadTextureKey, _roadTexture);
            _cliffTexture = GDEDataManager.GetString(_key + "_" +  cliffTextureKey, _cliffTexture);
            _groundTexture = GDEDataManager.GetString(_key + "_" +  groundTextureKey, _groundTexture);
            _twoTexture = GDEDataManager.GetString(_key + "_" +  twoTextureKey, _twoTexture);
            _bottomTexture = GDEDataManager.GetString(_key + "_" +  bottomTextureKey, _bottomTexture);
            _skymat = GDEDataManager.GetString(_key + "_" +  skymatKey, _skymat);
            _info = GDEDataManager.GetString(_key + "_" +  infoKey, _info);
            _sceneShowName = GDEDataManager.GetString(_key + "_" +  sceneShowNameKey, _sceneShowName);
            _lightColor = GDEDataManager.GetColor(_key + "_" +  lightColorKey, _lightColor);
            _skyColor = GDEDataManager.GetColor(_key + "_" +  skyColorKey, _skyColor);
        }

        /// <summary>
        /// Single-field reset: ResetToDefault is called for this record and field key, then the
        /// record's dictionary is fetched again and only this field is reloaded from it. Other
        /// fields are left as they are, and LoadFromSavedData is not called here.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Assigned through the out parameter rather than the setter, so the reloaded value is
            // not written back with SetBool.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }

        public void Reset_itemSkin()
        {
            GDEDataManager.ResetToDefault(_key, itemSkinKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(itemSkinKey, out _itemSkin);
        }

        public void Reset_light()
        {
            GDEDataManager.ResetToDefault(_key, lightKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Same sequence as the other single-field resets, reading the float with TryGetFloat.
            dict.TryGetFloat(lightKey, out _light);
        }

        public void Reset_sceneName()
        {
            GDEDataManager.ResetToDefault(_key, sceneNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneNameKey, out _sceneName);
        }

        public void Reset_usd()
        {
            GDEDataManager.ResetToDefault(_key, usdKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(usdKey, out _usd);
        }

        public void Reset_paykey()
        {
            GDEDataManager.ResetToDefault(_key, paykeyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(paykeyKey, out _paykey);
        }

        public void Reset_viewImage()
        {
            GDEDataManager.ResetToDefault(_key, viewImageKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(viewImageKey, out _viewImage);
        }

        public void Reset_roadTexture()
        {
            GDEDataManager.ResetToDefault(_key, roadTextureKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(roadTextureKey, out _roadTexture);
        }

        public void Reset_cliffTexture()
        {
            GDEDataManager.ResetToDefault(_key, cliffTextureKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(cliffTextureKey, out _cliffTexture);
        }

        public void Reset_groundTexture()
        {
            GDEDataManager.ResetToDefault(_key, groundTextureKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(groundTextureKey, out _groundTexture);
        }

        public void Reset_twoTexture()
        {
            GDEDataManager.ResetToDefault(_key, twoTextureKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(twoTextureKey, out _twoTexture);
        }

        public void Reset_bottomTexture()
        {
            GDEDataManager.ResetToDefault(_key, bottomTextureKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(bottomTextureKey, out _bottomTexture);
        }

        public void Reset_skymat()
        {
            GDEDataManager.ResetToDefault(_key, skymatKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(skymatKey, out _skymat);
        }

        public void Reset_info()
        {
            GDEDataManager.ResetToDefault(_key, infoKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(infoKey, out _info);
        }

        public void Reset_sceneShowName()
        {
            GDEDataManager.ResetToDefault(_key, sceneShowNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneShowNameKey, out _sceneShowName);
        }

        public void Reset_lightColor()
        {
            GDEDataManager.ResetToDefault(_key, lightColorKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Color fields reset the same way, reloading with TryGetColor.
            dict.TryGetColor(lightColorKey, out _lightColor);
        }

        public void Reset_skyColor()
        {
            GDEDataManager.ResetToDefault(_key, skyColorKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetColor(skyColorKey, out _skyColor);
        }

        /// <summary>
        /// Calls ResetToDefault for all eighteen field keys, each once though in a different order
        /// from the declarations, then reloads every field. A new field needs its own line here as
        /// well as in LoadFromDict and LoadFromSavedData, or ResetAll will skip it.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, sceneNameKey);
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, usdKey);
            GDEDataManager.ResetToDefault(_key, paykeyKey);
            GDEDataManager.ResetToDefault(_key, viewImageKey);
            GDEDataManager.ResetToDefault(_key, roadTextureKey);
            GDEDataManager.ResetToDefault(_key, cliffTextureKey);
            GDEDataManager.ResetToDefault(_key, groundTextureKey);
            GDEDataManager.ResetToDefault(_key, twoTextureKey);
            GDEDataManager.ResetToDefault(_key, bottomTextureKey);
            GDEDataManager.ResetToDefault(_key, itemSkinKey);
            GDEDataManager.ResetToDefault(_key, lightKey);
            GDEDataManager.ResetToDefault(_key, lightColorKey);
            GDEDataManager.ResetToDefault(_key, skyColorKey);
            GDEDataManager.ResetToDefault(_key, skymatKey);
            GDEDataManager.ResetToDefault(_key, infoKey);
            GDEDataManager.ResetToDefault(_key, sceneShowNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Unlike the single-field resets, this path goes through LoadFromDict, so saved
            // entries are read again over the dictionary values; if Get yields a null dictionary,
            // LoadFromDict reads only the saved entries.
            LoadFromDict(_key, dict);
        }
    }
}
