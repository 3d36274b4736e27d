/*
 * Holds one item record of the kind GDECarData uses for paints, wheels and boards, and saves
 * changes through GDEDataManager under _key + "_" + field name. Setters write only when the value
 * changes. LoadFromDict reads the editor dictionary and then lays saved values over it through
 * LoadFromSavedData. The Reset_ methods restore one field or all of them to their defaults and
 * read them back without calling the setters.
 */
namespace GameDataEditor
{
	using UnityEngine;
	using System.Collections.Generic;
	using System;
	
	[System.Serializable]
	public class GDEItemData: IGDEData {
	
		#region SERIALIZED FIELDS
		[SerializeField]
		private bool _isunlcok;
		[SerializeField]
		private int _money;
		[SerializeField]
		private string _resouce;
		[SerializeField]
		private string _icon;
		/// <summary>
		/// Unlike the plain scalars, this Unity Color is stored with SetColor and read back with
		/// GetColor and TryGetColor.
		/// </summary>
		[SerializeField]
		private Color _paintcolor;
		#endregion
	
		#region CONSTRUCTOR
		public GDEItemData() {
			_key = string.Empty;
		}
		public GDEItemData(string key) {
			_key = key;
		}
		#endregion
	
		#region SAVE KEYS CACHE
		private static string isunlcokKey = "isunlcok";private static string moneyKey = "money";private static string resouceKey = "resouce";private static string iconKey = "icon";private static string paintcolorKey = "paintcolor";
		#endregion
		
		#region PUBLIC PROPERTIES
		
		public bool isunlcok {
			get{
			return _isunlcok;
			}
			set {
				if (_isunlcok != value) {
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		
		public int money {
			get{
			return _money;
			}
			set {
				if (_money != value) {
					_money = value;
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		
		public string resouce {
			get{
			return _resouce;
			}
			set {
				if (_resouce != value) {
					_resouce = value;
					GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
				}
			}
		}
		
		public string icon {
			get{
			return _icon;
			}
			set {
				if (_icon != value) {
					_icon = value;
					GDEDataManager.SetString(_key + "_" + iconKey, _icon);
				}
			}
		}
		
		public Color paintcolor {
			get{
			return _paintcolor;
			}
			set {
				// Color is a struct, so != compares channel values rather than object identity.
				if (_paintcolor != value) {
					_paintcolor = value;
					GDEDataManager.SetColor(_key + "_" + paintcolorKey, _paintcolor);
				}
			}
		}
		
	#endregion
		#region DATA LOADING
	
	
		public override void LoadFromDict(string dataKey, Dictionary<string,	object> dict) {
			// _key is set first so that LoadFromSavedData builds keys such as "paint1_money" for
			// this item.
			_key = dataKey;
			if (dict == null) { //Error, requested data was not found in DataCollection, try loading saved version.
				LoadFromSavedData(dataKey);
				return;
			}
			// These reads fill the backing fields directly, so loading causes no saves.
			dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetString(resouceKey, out _resouce);
			dict.TryGetString(iconKey, out _icon);
			dict.TryGetColor(paintcolorKey, out _paintcolor);
			// Saved values are laid over the dictionary defaults just read.
			LoadFromSavedData(dataKey);
		}
	
		/// <summary>
		/// Each Get call receives the current field value as its second argument, and the result is
		/// stored back, so what is already loaded is the fallback.
		/// </summary>
		public override void LoadFromSavedData(string dataKey) {
			_key = dataKey;
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);
			_icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
			_paintcolor = GDEDataManager.GetColor(_key + "_" + paintcolorKey, _paintcolor);
		}
		#endregion
		#region DATA RESETTING
	
		/// <summary>
		/// Restores this field's default, then reads it back from the item's dictionary straight
		/// into the backing field.
		/// </summary>
		public void Reset_isunlcok() {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
	
		public void Reset_money() {
			GDEDataManager.ResetToDefault(_key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
	
		public void Reset_resouce() {
			GDEDataManager.ResetToDefault(_key, resouceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(resouceKey, out _resouce);
		}
	
		public void Reset_icon() {
			GDEDataManager.ResetToDefault(_key, iconKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(iconKey, out _icon);
		}
	
		public void Reset_paintcolor() {
			GDEDataManager.ResetToDefault(_key, paintcolorKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetColor(paintcolorKey, out _paintcolor);
		}
	
		/// <summary>
		/// GDECarData calls this for each nested item while it resets; it restores all five field
		/// keys and then reloads the item through LoadFromDict.
		/// </summary>
		public void ResetAll() {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, resouceKey);
			GDEDataManager.ResetToDefault(_key, iconKey);
			GDEDataManager.ResetToDefault(_key, paintcolorKey);
			Dictionary<string,	object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	#endregion
	
	}
}
