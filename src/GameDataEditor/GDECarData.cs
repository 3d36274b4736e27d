/*
 * Holds one car record and saves every change through GDEDataManager under the key _key + "_" +
 * field name. Scalar setters write only when the new value differs from the current one. The three
 * item lists are public fields and are written only when the matching Set_ method is called.
 * LoadFromDict fills the fields from the editor dictionary, resolving paint and wheel references
 * to GDEItemData through GDEDataManager.DataDictionary, and then LoadFromSavedData lays saved
 * values over them. Each Reset_ method restores one field to its default and reads it back, while
 * ResetAll does this for every field, resets the nested items and then reloads the car.
 */
namespace GameDataEditor
{
	using UnityEngine;
	using System.Collections.Generic;
	using System;
	
	[System.Serializable]
	public class GDECarData: IGDEData {
	
		#region SERIALIZED FIELDS
		/// <summary>
		/// The loaders and resetters read and write these backing fields directly and skip the
		/// property setters, so loading or resetting never causes a save by itself.
		/// </summary>
		[SerializeField]
		private bool _isunlcok;
		[SerializeField]
		private int _number;
		[SerializeField]
		private int _money;
		[SerializeField]
		private int _nowLanLevel;
		[SerializeField]
		private int _nowLevel;
		[SerializeField]
		private int _upDateMoney;
		[SerializeField]
		private float _speed;
		[SerializeField]
		private float _handl;
		[SerializeField]
		private float _speedAdd;
		[SerializeField]
		private float _handlAdd;
		[SerializeField]
		private string _toshow;
		[SerializeField]
		private string _fullUpdatekey;
		[SerializeField]
		private string _buycarneedrealmoney;
		[SerializeField]
		private string _buycarkeykey;
		/// <summary>
		/// This and the other GDEItemData fields point to separate item records; the dictionary
		/// holds only those records' key strings, and LoadFromDict looks the records up.
		/// </summary>
		[SerializeField]
		private GDEItemData _nowpaint;
		[SerializeField]
		private GDEItemData _temppaint;
		[SerializeField]
		private GDEItemData _nowwheel;
		[SerializeField]
		private GDEItemData _tempwheel;
		/// <summary>
		/// These lists have no setter logic, so adding, removing or replacing entries saves nothing
		/// until Set_paint_list, Set_wheel_list or Set_borad_list is called.
		/// </summary>
		public List<GDEItemData> paint_list;
		public List<GDEItemData> wheel_list;
		public List<GDEItemData> borad_list;
		#endregion
	
		#region CONSTRUCTOR
		/// <summary>
		/// _key starts empty here, so a setter used before any load would save under a key such as
		/// "" + "_" + "money" = "_money".
		/// </summary>
		public GDECarData() {
			_key = string.Empty;
		}
		public GDECarData(string key) {
			_key = key;
		}
		#endregion
	
		#region SAVE KEYS CACHE
		/// <summary>
		/// Each name is the field name looked up in the editor dictionary and also the suffix of
		/// the saved key; for _key "car1", money is saved as "car1_money", so renaming one stops
		/// both lookups from finding existing data.
		/// </summary>
		private static string isunlcokKey = "isunlcok";private static string numberKey = "number";private static string moneyKey = "money";private static string nowLanLevelKey = "nowLanLevel";private static string nowLevelKey = "nowLevel";private static string upDateMoneyKey = "upDateMoney";private static string speedKey = "speed";private static string handlKey = "handl";private static string speedAddKey = "speedAdd";private static string handlAddKey = "handlAdd";private static string toshowKey = "toshow";private static string fullUpdatekeyKey = "fullUpdatekey";private static string buycarneedrealmoneyKey = "buycarneedrealmoney";private static string buycarkeykeyKey = "buycarkeykey";private static string nowpaintKey = "nowpaint";private static string temppaintKey = "temppaint";private static string nowwheelKey = "nowwheel";private static string tempwheelKey = "tempwheel";private static string paint_listKey = "paint_list";private static string wheel_listKey = "wheel_list";private static string borad_listKey = "borad_list";
		#endregion
		
		#region PUBLIC PROPERTIES
		
		public bool isunlcok {
			get{
			return _isunlcok;
			}
			// The write happens only on a real change, so assigning the current value again saves
			// nothing.
			set {
				if (_isunlcok != value) {
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		
		public int number {
			get{
			return _number;
			}
			set {
				if (_number != value) {
					_number = value;
					GDEDataManager.SetInt(_key + "_" + numberKey, _number);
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
		
		public int nowLanLevel {
			get{
			return _nowLanLevel;
			}
			set {
				if (_nowLanLevel != value) {
					_nowLanLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);
				}
			}
		}
		
		public int nowLevel {
			get{
			return _nowLevel;
			}
			set {
				if (_nowLevel != value) {
					_nowLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
				}
			}
		}
		
		public int upDateMoney {
			get{
			return _upDateMoney;
			}
			set {
				if (_upDateMoney != value) {
					_upDateMoney = value;
					GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
				}
			}
		}
		
		public float speed {
			get{
			return _speed;
			}
			// Floats are compared exactly with !=, so even a tiny difference causes a write.
			set {
				if (_speed != value) {
					_speed = value;
					GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
				}
			}
		}
		
		public float handl {
			get{
			return _handl;
			}
			set {
				if (_handl != value) {
					_handl = value;
					GDEDataManager.SetFloat(_key + "_" + handlKey, _handl);
				}
			}
		}
		
		public float speedAdd {
			get{
			return _speedAdd;
			}
			set {
				if (_speedAdd != value) {
					_speedAdd = value;
					GDEDataManager.SetFloat(_key + "_" + speedAddKey, _speedAdd);
				}
			}
		}
		
		public float handlAdd {
			get{
			return _handlAdd;
			}
			set {
				if (_handlAdd != value) {
					_handlAdd = value;
					GDEDataManager.SetFloat(_key + "_" + handlAddKey, _handlAdd);
				}
			}
		}
		
		public string toshow {
			get{
			return _toshow;
			}
			// String != compares contents, so an equal string from another source causes no write,
			// but changing between null and empty does.
			set {
				if (_toshow != value) {
					_toshow = value;
					GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
				}
			}
		}
		
		public string fullUpdatekey {
			get{
			return _fullUpdatekey;
			}
			set {
				if (_fullUpdatekey != value) {
					_fullUpdatekey = value;
					GDEDataManager.SetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);
				}
			}
		}
		
		public string buycarneedrealmoney {
			get{
			return _buycarneedrealmoney;
			}
			set {
				if (_buycarneedrealmoney != value) {
					_buycarneedrealmoney = value;
					GDEDataManager.SetString(_key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney);
				}
			}
		}
		
		public string buycarkeykey {
			get{
			return _buycarkeykey;
			}
			set {
				if (_buycarkeykey != value) {
					_buycarkeykey = value;
					GDEDataManager.SetString(_key + "_" + buycarkeykeyKey, _buycarkeykey);
				}
			}
		}
		
		public GDEItemData nowpaint {
			get{
			return _nowpaint;
			}
			// On change, SetCustom receives the whole item object under the car's key, for example
			// "car1_nowpaint" when _key is "car1".
			set {
				if (_nowpaint != value) {
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
				}
			}
		}
		
		public GDEItemData temppaint {
			get{
			return _temppaint;
			}
			set {
				if (_temppaint != value) {
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
				}
			}
		}
		
		public GDEItemData nowwheel {
			get{
			return _nowwheel;
			}
			set {
				if (_nowwheel != value) {
					_nowwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
				}
			}
		}
		
		public GDEItemData tempwheel {
			get{
			return _tempwheel;
			}
			set {
				if (_tempwheel != value) {
					_tempwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
				}
			}
		}
		
		/// <summary>
		/// Call this after changing paint_list in place; it saves the list as it is now under _key
		/// + "_paint_list".
		/// </summary>
		public void Set_paint_list() {
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
		}
		
		public void Set_wheel_list() {
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
		}
		
		public void Set_borad_list() {
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}
	#endregion
		#region DATA LOADING
	
	
		public override void LoadFromDict(string dataKey, Dictionary<string,	object> dict) {
			// _key is set first because LoadFromSavedData and every later setter build their save
			// keys from it.
			_key = dataKey;
			if (dict == null) { //Error, requested data was not found in DataCollection, try loading saved version.
				LoadFromSavedData(dataKey);
				return;
			}
			// The TryGet calls fill the backing fields directly, so no setter runs and nothing is
			// saved during the dictionary pass.
			dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetInt(numberKey, out _number);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);
			dict.TryGetInt(nowLevelKey, out _nowLevel);
			dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
			dict.TryGetFloat(speedKey, out _speed);
			dict.TryGetFloat(handlKey, out _handl);
			dict.TryGetFloat(speedAddKey, out _speedAdd);
			dict.TryGetFloat(handlAddKey, out _handlAdd);
			dict.TryGetString(toshowKey, out _toshow);
			dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);
			dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);
			dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);
			// The dictionary stores a referenced item as its key string, so the string is read
			// first and then turned into a GDEItemData through DataDictionary.
			string KEYnowpaint;
			dict.TryGetString(nowpaintKey, out KEYnowpaint);
			GDEDataManager.DataDictionary.TryGetCustom(KEYnowpaint, out _nowpaint);
			string KEYtemppaint;
			dict.TryGetString(temppaintKey, out KEYtemppaint);
			GDEDataManager.DataDictionary.TryGetCustom(KEYtemppaint, out _temppaint);
			string KEYnowwheel;
			dict.TryGetString(nowwheelKey, out KEYnowwheel);
			GDEDataManager.DataDictionary.TryGetCustom(KEYnowwheel, out _nowwheel);
			string KEYtempwheel;
			dict.TryGetString(tempwheelKey, out KEYtempwheel);
			GDEDataManager.DataDictionary.TryGetCustom(KEYtempwheel, out _tempwheel);
			// Unlike the single item references, the lists are read from dict directly, with no
			// separate key lookup.
			dict.TryGetCustomList(paint_listKey, out paint_list);
			dict.TryGetCustomList(wheel_listKey, out wheel_list);
			dict.TryGetCustomList(borad_listKey, out borad_list);
			// This runs after the dictionary pass so that any saved values replace the defaults
			// that were just read.
			LoadFromSavedData(dataKey);
		}
	
		/// <summary>
		/// Each Get call receives the current field as its second argument, and the result goes
		/// back into that field, so the value from LoadFromDict or an earlier load is the fallback.
		/// On the null-dict path the fields still hold whatever they held before.
		/// </summary>
		public override void LoadFromSavedData(string dataKey) {
			_key = dataKey;
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_number = GDEDataManager.GetInt(_key + "_" + numberKey, _number);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_nowLanLevel = GDEDataManager.GetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);
			_nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
			_upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
			_speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
			_handl = GDEDataManager.GetFloat(_key + "_" + handlKey, _handl);
			_speedAdd = GDEDataManager.GetFloat(_key + "_" + speedAddKey, _speedAdd);
			_handlAdd = GDEDataManager.GetFloat(_key + "_" + handlAddKey, _handlAdd);
			_toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
			_fullUpdatekey = GDEDataManager.GetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);
			_buycarneedrealmoney = GDEDataManager.GetString(_key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney);
			_buycarkeykey = GDEDataManager.GetString(_key + "_" + buycarkeykeyKey, _buycarkeykey);
			_nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
			_temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
			_nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
			_tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
			paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
			borad_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}
		#endregion
		#region DATA RESETTING
	
		/// <summary>
		/// Asks GDEDataManager to restore this one field's default, fetches the car's dictionary
		/// again and copies the value straight into the backing field, without the setter.
		/// </summary>
		public void Reset_isunlcok() {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
	
		public void Reset_number() {
			GDEDataManager.ResetToDefault(_key, numberKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(numberKey, out _number);
		}
	
		public void Reset_money() {
			GDEDataManager.ResetToDefault(_key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
	
		public void Reset_nowLanLevel() {
			GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);
		}
	
		public void Reset_nowLevel() {
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLevelKey, out _nowLevel);
		}
	
		public void Reset_upDateMoney() {
			GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
		}
	
		public void Reset_speed() {
			GDEDataManager.ResetToDefault(_key, speedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedKey, out _speed);
		}
	
		public void Reset_handl() {
			GDEDataManager.ResetToDefault(_key, handlKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlKey, out _handl);
		}
	
		public void Reset_speedAdd() {
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedAddKey, out _speedAdd);
		}
	
		public void Reset_handlAdd() {
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlAddKey, out _handlAdd);
		}
	
		public void Reset_toshow() {
			GDEDataManager.ResetToDefault(_key, toshowKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(toshowKey, out _toshow);
		}
	
		public void Reset_fullUpdatekey() {
			GDEDataManager.ResetToDefault(_key, fullUpdatekeyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);
		}
	
		public void Reset_buycarneedrealmoney() {
			GDEDataManager.ResetToDefault(_key, buycarneedrealmoneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);
		}
	
		public void Reset_buycarkeykey() {
			GDEDataManager.ResetToDefault(_key, buycarkeykeyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);
		}
	
		/// <summary>
		/// Finds the default item through its key, as LoadFromDict does, then lets any saved item
		/// under "car1_nowpaint" replace it through GetCustom. The assignment goes through the
		/// setter, which writes only if the result differs by != from the _nowpaint just loaded.
		/// Last, the chosen item's own ResetAll restores that item's fields as well.
		/// </summary>
		public void Reset_nowpaint() {
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string key;
			dict.TryGetString(nowpaintKey, out key);
			GDEDataManager.DataDictionary.TryGetCustom(key, out _nowpaint);
			nowpaint = GDEDataManager.GetCustom(_key + "_" + nowpaintKey, _nowpaint);
			nowpaint.ResetAll();
		}
	
		/// <summary>
		/// Same steps as Reset_nowpaint, applied to temppaint.
		/// </summary>
		public void Reset_temppaint() {
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string key;
			dict.TryGetString(temppaintKey, out key);
			GDEDataManager.DataDictionary.TryGetCustom(key, out _temppaint);
			temppaint = GDEDataManager.GetCustom(_key + "_" + temppaintKey, _temppaint);
			temppaint.ResetAll();
		}
	
		/// <summary>
		/// Same steps as Reset_nowpaint, applied to nowwheel.
		/// </summary>
		public void Reset_nowwheel() {
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string key;
			dict.TryGetString(nowwheelKey, out key);
			GDEDataManager.DataDictionary.TryGetCustom(key, out _nowwheel);
			nowwheel = GDEDataManager.GetCustom(_key + "_" + nowwheelKey, _nowwheel);
			nowwheel.ResetAll();
		}
	
		public void Reset_tempwheel() {
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string key;
			dict.TryGetString(tempwheelKey, out key);
			GDEDataManager.DataDictionary.TryGetCustom(key, out _tempwheel);
			tempwheel = GDEDataManager.GetCustom(_key + "_" + tempwheelKey, _tempwheel);
			tempwheel.ResetAll();
		}
	
		/// <summary>
		/// The same pattern for a list: read the default list, lay any saved list over it, then
		/// call ResetAll on every element so each item is restored along with the list.
		/// </summary>
		public void Reset_paint_list() {
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(paint_listKey, out paint_list);
			paint_list = GDEDataManager.GetCustomList(_key + "_" + paint_listKey, paint_list);
			foreach (GDEItemData d in paint_list) {
				d.ResetAll();
			}
		}
	
		/// <summary>
		/// Same steps as Reset_paint_list, applied to wheel_list.
		/// </summary>
		public void Reset_wheel_list() {
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(wheel_listKey, out wheel_list);
			wheel_list = GDEDataManager.GetCustomList(_key + "_" + wheel_listKey, wheel_list);
			foreach (GDEItemData d in wheel_list) {
				d.ResetAll();
			}
		}
	
		/// <summary>
		/// Same steps as Reset_paint_list, applied to borad_list.
		/// </summary>
		public void Reset_borad_list() {
			GDEDataManager.ResetToDefault(_key, borad_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(borad_listKey, out borad_list);
			borad_list = GDEDataManager.GetCustomList(_key + "_" + borad_listKey, borad_list);
			foreach (GDEItemData d in borad_list) {
				d.ResetAll();
			}
		}
	
		/// <summary>
		/// Restores every field key in GDEDataManager first, then runs the reference and list
		/// resetters, and finally reloads the whole car so the in-memory fields match the restored
		/// store.
		/// </summary>
		public void ResetAll() {
			GDEDataManager.ResetToDefault(_key, numberKey);
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, speedKey);
			GDEDataManager.ResetToDefault(_key, handlKey);
			GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			GDEDataManager.ResetToDefault(_key, toshowKey);
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			GDEDataManager.ResetToDefault(_key, borad_listKey);
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
			GDEDataManager.ResetToDefault(_key, fullUpdatekeyKey);
			GDEDataManager.ResetToDefault(_key, buycarneedrealmoneyKey);
			GDEDataManager.ResetToDefault(_key, buycarkeykeyKey);
			// These run after all the key resets above, so the references they resolve are already
			// the restored defaults, and each nested item is reset as well.
			Reset_nowpaint();
			Reset_temppaint();
			Reset_nowwheel();
			Reset_tempwheel();
			Reset_paint_list();
			Reset_wheel_list();
			Reset_borad_list();
			// One final LoadFromDict updates all the scalar fields together instead of calling
			// each scalar Reset_ method.
			Dictionary<string,	object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	#endregion
	
	}
}
