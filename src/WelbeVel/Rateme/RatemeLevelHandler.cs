/*
 * Decides whether a rate-me dialog may appear after a level is completed, using level IDs kept in
 * PlayerPrefs. Completed IDs are stored as one comma-joined string under the now key, and a
 * baseline snapshot is stored under the pre key. CheckLevelTrigger compares the two counts against
 * the interval and the shown-count limit, then sets RatemeHandler's ShowAgainTime and a local
 * flag. CompleteLevel records an ID and then either asks RatemeHandler to show the dialog or runs
 * the caller's callback at once. RatemeHandler's OnClose event leads back to OnRatemeDialogClose,
 * which fires that callback once.
 */
using UnityEngine;
using WelbeVel.Common;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.Rateme
{
	public class RatemeLevelHandler : MonoBehaviour {

		public const string nowShowRatemeCountPrefsKey 	= "nowShowRateme";
		public const string preLevelPrefsKey 			= "preLevel";
		public const string nowLevelPrefsKey 			= "nowLevel";

		public int showRatemeLevelInterval = 3;

		public int showRatemeCountLimit = 2;

		public bool countLimitOnlyCurrentPlay = true;

		public float oldShowAgainTime = -1; 

		public List<string> preLevelIds = new List<string> ();
		public List<string> nowLevelIds = new List<string> ();

		public bool countLevelOnlyCurrentPlay = false;

		bool canShowDialgoNow = false;

        //Add to avoid when user can overcome all of ShowAgain time and limit check.
        public bool onlyShowDiaglogAfterGameCompleteMenu = true;

        bool sceneChangeFlagWhileDelay = false;

		UnityEngine.Events.UnityAction onCloseCallBack;

		private static RatemeLevelHandler instance = null;
		public static RatemeLevelHandler Instance
		{
			get { 
				return GetInstance (); 
			}
		}

		public static RatemeLevelHandler UnSafeInstance
		{
			get { 
				return instance; 
			}
		}

		/// <summary>
		/// Looks the component up lazily on RatemeHandler's GameObject; it stays null if none is
		/// attached there.
		/// </summary>
		public static RatemeLevelHandler GetInstance()
		{
			if(instance == null) {
				instance = RatemeHandler.GetInstance().gameObject.GetComponent<RatemeLevelHandler>();
			}

			return instance;
		}

		void Awake()
		{
			// Only the instance on RatemeHandler's object resets the stored state, but
			// CheckLevelTrigger still runs for any copy.
			if (this == GetInstance ()) {
				// Copying now into pre at startup means only levels completed in this session
				// count toward the interval.
				if (countLevelOnlyCurrentPlay) {
					UpdatePreLevel ();
				}

				if (countLimitOnlyCurrentPlay) {
					
					PlayerPrefs.SetInt (nowShowRatemeCountPrefsKey, 0);
					Debug.Log ("Rest Reteme Count Limit : "+ PlayerPrefs.GetInt (nowShowRatemeCountPrefsKey, 0));
				}

			}
				CheckLevelTrigger ();
		}

		void Start()
		{
			if (GetInstance () == this) {
				
				// Creates the event when it is absent so the close listener can always be
				// attached.
				if (RatemeHandler.GetInstance ().OnClose == null) {
					RatemeHandler.GetInstance ().OnClose = new UnityEngine.Events.UnityEvent ();
				}
				RatemeHandler.GetInstance ().OnClose.AddListener (OnRatemeDialogClose);
			}
		}
			

		/// <summary>
		/// Call on your OnCompleteLevel method.
		/// </summary>
		public void CompleteLevel(string levelId, UnityEngine.Events.UnityAction callBack = null)
		{
			CompleteLevelWithoutDialog (levelId);

			// The callback is consumed by OnRatemeDialogClose, either directly below or later
			// through RatemeHandler's OnClose event.
			onCloseCallBack = callBack;

                if (onlyShowDiaglogAfterGameCompleteMenu)
                {
                    ShowRatemeDialogWithCheck(callBack);
                }
                else
                {
                    OnRatemeDialogClose();
                }
		}

		public void CompleteLevelWithoutDialog(string levelId)
		{
			sceneChangeFlagWhileDelay = false;

			// A duplicate ID is ignored, so replaying a level neither advances the count nor
			// re-runs the trigger check.
			if (!nowLevelIds.Contains (levelId)) {
				nowLevelIds.Add (levelId);
				PlayerPrefs.SetString (nowLevelPrefsKey, List2String (nowLevelIds));

				CheckLevelTrigger ();
			} else {
				Debug.Log (" Already have target ID : " + levelId);
			}
		}


		[ContextMenu("CheckLevelTrigger")]
		void CheckLevelTrigger()
		{
			// Keeps the handler's ShowAgainTime from before it is overwritten below; -1 marks it
			// as not yet captured.
			if(oldShowAgainTime < 0) {
				oldShowAgainTime = RatemeHandler.GetInstance().ShowAgainTime;
			}

			// Reloads both lists from PlayerPrefs, so the check always uses persisted state.
			String2List (ref nowLevelIds, PlayerPrefs.GetString (nowLevelPrefsKey, ""));

			String2List (ref preLevelIds, PlayerPrefs.GetString (preLevelPrefsKey, ""));

			Debug.Log ("now Ids (" +List2String(nowLevelIds) +" ) --> Old ids ( " + List2String(preLevelIds) + " ) + current Limit : " + PlayerPrefs.GetInt (nowShowRatemeCountPrefsKey, 0) + " --> Limit In :" + showRatemeCountLimit);

			Debug.Log ("Is Diable : " + RatemeHandler.GetInstance ().IsDisabled ());

			// Example: with 2 baseline IDs and an interval of 3, this passes at 5 or more IDs,
			// provided fewer than 2 showings have occurred and the handler is not disabled.
			if (nowLevelIds.Count >= preLevelIds.Count + showRatemeLevelInterval && 
				PlayerPrefs.GetInt(nowShowRatemeCountPrefsKey, 0) < showRatemeCountLimit && 
				!RatemeHandler.GetInstance ().IsDisabled ()) {
			
                // Both branches allow the dialog; only the ShowAgainTime value written to the
                // handler differs.
                if (onlyShowDiaglogAfterGameCompleteMenu)
                {
                    RatemeHandler.GetInstance().ShowAgainTime = float.MaxValue;
                }
                else
                {
                    RatemeHandler.GetInstance().ShowAgainTime = float.MinValue;

                }

                canShowDialgoNow = true;

			} else {
				RatemeHandler.GetInstance ().ShowAgainTime = float.MaxValue;

				canShowDialgoNow = false;
			}
		}

		public void OnDestroy()
		{
		}


		public void UpdatePreLevel()
		{
			PlayerPrefs.SetString (preLevelPrefsKey, PlayerPrefs.GetString (nowLevelPrefsKey, ""));
		}

		public void AddShowRateMe()
		{
			PlayerPrefs.SetInt (nowShowRatemeCountPrefsKey, PlayerPrefs.GetInt (nowShowRatemeCountPrefsKey, 0) + 1);
		}

		/// <summary>
		/// Once shown, the current IDs become the new baseline, so another full interval of new
		/// levels is needed, and the shown count moves toward its limit.
		/// </summary>
		public void OnShowRateMe()
		{
			UpdatePreLevel ();
			AddShowRateMe ();

			CheckLevelTrigger ();
		}


		[ContextMenu("ResetPlayerPrefs")]
		public void ResetPlayerPrefs()
		{
			PlayerPrefs.DeleteKey (nowShowRatemeCountPrefsKey);
			PlayerPrefs.DeleteKey (preLevelPrefsKey);
			PlayerPrefs.DeleteKey (nowLevelPrefsKey);
		}



		public static string List2String(List<string> array)
		{
			string result = "";

			if (array != null && array.Count != 0) {
				for (int i = 0; i < array.Count; i++) {
					result += array [i] + ",";
				}

				// Drops the trailing comma, so ["a","b"] gives "a,b"; a null or empty list gives
				// "".
				result = result.Substring (0, result.Length - 1);
			}

			return result;
		}

		public static string[] String2Array(string str)
		{
			return str.Split (new char[]{ ',' });
		}

		public static void String2List(ref List<string> array, string str)
		{
			array.Clear ();
			array.AddRange (String2Array (str));

			// Splitting "" yields one empty element, which is removed here so an empty stored
			// string means an empty list.
			if (string.IsNullOrEmpty (array[0]))
			{
				array.RemoveAt (0);
			}
		}


		public void ShowRatemeDialogWithCheck(UnityEngine.Events.UnityAction callBack)
		{
			Debug.Log ("ShowRateMeDialogWithCheck : "+sceneChangeFlagWhileDelay +" canShowDialgoNow : "+canShowDialgoNow +" --> " + Time.time);

			// The dialog appears only if no scene has loaded since the last recorded level and the
			// trigger allowed it; otherwise the callback runs immediately.
			if (sceneChangeFlagWhileDelay == false && canShowDialgoNow) {
				RatemeHandler.GetInstance ().SecureShowNow ();
			} else {
				OnRatemeDialogClose ();
			}
		}


		public void OnLevelWasLoaded()
		{
			// Cleared again by the next CompleteLevelWithoutDialog call.
			sceneChangeFlagWhileDelay = true;
		}


		public void OnRatemeDialogClose()
		{
			Debug.Log ("OnRatemeDialogClose : "+ Time.time);
			if (onCloseCallBack != null) {
				// The callback is cleared before it is invoked, so it runs at most once even if it
				// leads to another close.
				UnityEngine.Events.UnityAction temp = onCloseCallBack;
				onCloseCallBack = null;

				temp ();
			}
		}


		/// <summary>
		/// Counts the stored completed IDs straight from PlayerPrefs, without needing an instance.
		/// </summary>
		public static int PlayedLevelCount()
		{
			List<string> stringLevelIds = new List<string>();

			WelbeVel.Rateme.RatemeLevelHandler.String2List(ref stringLevelIds, PlayerPrefs.GetString (WelbeVel.Rateme.RatemeLevelHandler.nowLevelPrefsKey, ""));

			return stringLevelIds.Count;
		}
	}
}
