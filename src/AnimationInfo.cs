/*
 * Describes one tween from a start pose to an end pose and samples it over time. StartAnimation
 * records a clock value, which is Time.time, or Time.unscaledTime when isgonreTimeScale is set.
 * Each later GetPosition or GetRotation call divides elapsed time by durationTime to get a
 * normalized t, runs t through a curve chosen by editorMode (acurve, bcurve or the per-axis
 * VectorCurve fields), and lerps each axis between the start and end values. Start and end values
 * are read live from startTransform and endTransform when those are present, so moving those
 * objects reshapes the path. EndAnimation raises the OnOver UnityEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
[System.Serializable]
public  class AnimationInfo
{
		 
		public int Number;
		public EditorMode editorMode;
		public float durationTime;
		public bool isLook;
		public bool isgonreTimeScale;
		public bool angleLimit;
		public bool isFade;
		public Vector3 _StartPosition;
		public Vector3 _EndPosition;
		public Vector3 _StartDirection;
		public Vector3 _EndDirection;
		public Vector3 _StartRotation;
		public Vector3 _EndRotation;

		/// <summary>
		/// When startTransform is non-null, the getter refreshes the backing field from it on every
		/// read and the setter also moves the transform. With no transform, the plain serialized
		/// field is used; the other five properties follow the same pattern.
		/// </summary>
		public Vector3 StartPosition
		{
			get{
				if (startTransform!= null) {
					_StartPosition = startTransform.position;
				}
				return _StartPosition;
			}set{
				_StartPosition = value;
				if (startTransform!= null) {
					startTransform.transform.position = _StartPosition;
				}	
			}
		}
		public Vector3 EndPosition
		{
			get{
				if (endTransform != null) {
					_EndPosition = endTransform.position;
				}
				return _EndPosition;
			}set{
				_EndPosition = value;
				if (endTransform!= null) {
					endTransform.transform.position = _EndPosition;
				}	
			}

		}
		/// <summary>
		/// Direction is the transform's forward vector, so assigning it turns the transform to face
		/// that way.
		/// </summary>
		public Vector3 StartDirection
		{
			get{ 
				if (startTransform!= null) {
					_StartDirection = startTransform.forward;
				}
				return _StartDirection;
			}set{
				_StartDirection = value;
				if (startTransform!= null) {
					startTransform.forward = _StartDirection;
				}
			}
		}
		public Vector3 EndDirection
		{
			get{
				if (endTransform != null) {
					_EndDirection = endTransform.forward;
				}
				return _EndDirection;
			}set{
				_EndDirection = value;
				if (endTransform!= null) {
					endTransform.forward = _EndDirection;
				}	
			}
		}
		/// <summary>
		/// The getter reads eulerAngles, which Unity reports in the 0..360 range, and
		/// GetRealValueAngle's 180-degree checks work on values in that range.
		/// </summary>
		public Vector3 StartRotation
		{
			get{
				if (startTransform!= null) {
					_StartRotation = startTransform.eulerAngles;
				}
				return _StartRotation;
			}set{
				_StartRotation = value;
				if (startTransform!= null) {
					startTransform.rotation = Quaternion.Euler(_StartRotation);
				}	
			}
		}
		public Vector3 EndRotation
		{
			get{
				if (endTransform != null) {
					_EndRotation = endTransform.eulerAngles;
				}
				return _EndRotation;
			}set{
				_EndRotation = value;
				if (endTransform!= null) {
					endTransform.rotation = Quaternion.Euler(_EndRotation);
				}	
			}
		}



		public Transform startTransform;
		public Transform endTransform;
		public bool nowPlaying;
		public float nowTime;
		/// <summary>
		/// Clock value stamped by StartAnimation; GetNowTime and GetRunTime measure elapsed time
		/// from it.
		/// </summary>
		float runTime;

		public VectorCurve position;
		public VectorCurve rotation;

		//自定义曲线	
		//如果 editorMode 使用了Only 和 Both 。则编辑的是下面这个曲线 二者都是
		public AnimationCurve acurve;


		public AnimationCurve bcurve;
		public BezierCurve becurve;
		public bool userBezierCurve;
		public bool userCurveDirection;

		public  System.Action Endevent;

		/// <summary>
		/// Last elapsed time in seconds, overwritten on each GetNowTime or GetRunTime call.
		/// </summary>
		public float nowtime;
		public bool FadeSequence = true;
		public float FadeEnterTime = 0.5f;

		/// <summary>
		/// Both curves start as linear 0-to-1 ramps, so t maps to itself and the default path is a
		/// straight lerp. The assignment below overrides fadeTime's field initializer of 1 with
		/// 0.1.
		/// </summary>
		public AnimationInfo(int Index, bool bol = false)
		{
				Number = Index;
				isgonreTimeScale = bol;
				acurve = AnimationCurve.Linear(0,0,1,1);
				bcurve = AnimationCurve.Linear (0, 0, 1, 1);
				durationTime = 1f;
				fadeTime = 0.1f;
		}
		/// <summary>
		/// The Bezier curve takes priority when userBezierCurve is on and becurve tests true, and
		/// it receives the raw normalized time. Otherwise Only and Both shape position with acurve,
		/// while Details and any other mode use the per-axis position curves.
		/// </summary>
		public Vector3 GetPosition()
		{
				if (userBezierCurve&&becurve) {
					return becurve.GetPointAt (GetRunTime());
				}
				switch (editorMode) {
					case EditorMode.Only:
						return CalculatePosition (StartPosition, EndPosition, ConvertCureToVector (acurve, GetRunTime ()));
					case EditorMode.Both:
						return CalculatePosition (StartPosition, EndPosition, ConvertCureToVector (acurve, GetRunTime ()));
					case EditorMode.Details:
						return CalculatePosition (StartPosition, EndPosition, ConvertVectorCure (position, GetRunTime ()));
				}
				return CalculatePosition (StartPosition, EndPosition, ConvertVectorCure (position, GetRunTime ()));
		}

		/// <summary>
		/// For example, 0.5 s after start with durationTime 2, this returns 0.25.
		/// </summary>
		public float GetT()
		{
				return GetRunTime();
		}

		/// <summary>
		/// With a Bezier path active, rotation is still lerped, shaped by bcurve. In Both mode
		/// rotation eases with bcurve while position eases with acurve, so the two can move at
		/// different rates.
		/// </summary>
		public Vector3 GetRotation()
		{
				if (userBezierCurve&&becurve) {
						return 	CalculateRotation (StartRotation, EndRotation, ConvertCureToVector (bcurve, GetRunTime ()));
				}
				switch (editorMode) {
					case EditorMode.Only:
						return CalculateRotation (StartRotation, EndRotation, ConvertCureToVector (acurve, GetRunTime ()));
					case EditorMode.Both:
						return CalculateRotation (StartRotation, EndRotation, ConvertCureToVector (bcurve, GetRunTime ()));
					case EditorMode.Details:
						return CalculateRotation (StartRotation, EndRotation, ConvertVectorCure (rotation, GetRunTime ()));
				}
				return CalculatePosition (StartRotation, EndRotation, ConvertVectorCure (rotation, GetRunTime ()));
		}

		/// <summary>
		/// Must run before any sampling, because every later GetRunTime subtracts this stamp from
		/// the same clock. The callback is only stored; EndAnimation raises OnOver rather than this
		/// action.
		/// </summary>
		public void StartAnimation(System.Action endevent)
		{	
			nowPlaying = true;
			nowtime = 0;
			Endevent = endevent;
			if (!isgonreTimeScale) {
				   runTime = Time.time;	
			} else {
					runTime= Time.unscaledTime;
			}
			
		}

		public void EndAnimation()
		{
				nowPlaying = false;
			
				CallOverEvent ();
		}
		//当该动画结束播放后的回调
		public void CallOverEvent()
		{
				if (OnOver != null) {
					OnOver.Invoke ();
				} 
		}
		public float GetNowTime()
		{
				if (!isgonreTimeScale)
				return nowtime = Time.time -runTime;
			 	return nowtime = Time.unscaledTime -runTime; 
		}
		/// <summary>
		/// Progress is not clamped, so it passes 1 after durationTime and the curve's behaviour
		/// beyond its last key decides the result. A durationTime of 0 makes the division yield
		/// infinity or NaN.
		/// </summary>
		float GetRunTime()
		{
				nowtime = 0;
				if (!isgonreTimeScale) {
					nowtime =  Time.time -runTime;
				} else {
					nowtime=	Time.unscaledTime -runTime;
				}
				return nowtime/durationTime;
		}
		public void SetTime()
		{	
				ApplyCurveValue ();
		}
		/// <summary>
		/// Points all three axes of both position and rotation at the same acurve reference. After
		/// this call, Details mode matches Only for position.
		/// </summary>
		public void ApplyCurveValue()
		{
				position.SetCurve (acurve);
				rotation.SetCurve (acurve);
		}
		Vector3 CalculatePosition(Vector3 a,Vector3 b,Vector3 pos)
		{
				// Per-axis lerp. For example, start x 2, end x 10 and a curve value of 0.25 give 2
				// + 8 × 0.25 = 4. Curve values outside 0..1 overshoot past the ends.
				return new Vector3 (){ x = GetRealValue (a.x, b.x, pos.x), y = GetRealValue (a.y, b.y, pos.y), z = GetRealValue (a.z, b.z, pos.z)};
		}
		float GetRealValue(float a, float b, float multiple)
		{
				return a + ((b - a) * multiple);
		}
		/// <summary>
		/// With angleLimit set, the curve vector itself is returned as the angles and a and b are
		/// ignored.
		/// </summary>
		Vector3 CalculateRotation(Vector3 a,Vector3 b,Vector3 pos)
		{
				Vector3 c = new Vector3 ();
				if (!angleLimit) {
					c.x= GetRealValueAngle (a.x, b.x, pos.x);
					c.y = GetRealValueAngle (a.y, b.y, pos.y);
					c.z =	  GetRealValueAngle (a.z, b.z, pos.z);
				} else {
						return pos;
				}



				return c;
		}
		/// <summary>
		/// Takes the short way around. For example, a = 350 and b = 10 give a − b = 340 &gt; 180,
		/// so the result is 350 + 20m; m = 0.5 yields 360, a turn of 20 degrees forward instead of
		/// 340 back. For a = 10 and b = 350 the result is 10 − 20m.
		/// </summary>
		float GetRealValueAngle(float a, float b, float multiple)
		{
				//角度限制,如果a和b比大于180，那么给予 a~b；这里设计的其实只有a一边向轴旋转大于180度的时候触发运行
				if (a - b > 180) {
						return a + ((b + 360 - a) * multiple);
				}
				if (b - a > 180) {
						return a - ((a + 360 - b) * multiple);
				}
				return a + ((b - a) * multiple);
		}
		/// <summary>
		/// The same curve drives x, y and z, so all axes share one easing.
		/// </summary>
		Vector3 ConvertCureToVector(AnimationCurve c,float time)
		{
				return new Vector3 () { x = c.Evaluate (time), y = c.Evaluate (time), z = c.Evaluate (time) };
		}
		Vector3 ConvertVectorCure(VectorCurve c, float time)
		{
				return new Vector3(){x = c.x.Evaluate(time), y=c.y.Evaluate(time),z=c.z.Evaluate(time)};
		}
		/// <summary>
		/// 获取指定精度的结果，仅显示。不检验有没有卡顿
		/// </summary>
		/// <returns>The precision.</returns>
		/// <param name="precision">Precision.</param>
		public List<Vector3> GetPrecision(float precision)
		{
				 // Samples t = i × precision while i ≤ 1/precision. For example, precision 0.25
				 // gives i from 0 to 4, which is five points at 0, .25, .5, .75 and 1, and
				 // EndPosition is then appended once more. The Bezier path is not consulted here,
				 // and an unlisted editorMode leaves each sample at Vector3.zero.
				 List<Vector3> pss = new List<Vector3> ();
				for (int i = 0; i <= 1 / precision; i++) {
					  Vector3 pos =  Vector3.zero;
						switch (editorMode) {
								case EditorMode.Only:
									   pos = CalculatePosition (StartPosition, EndPosition, ConvertCureToVector (acurve, i * precision));
										break;
								case EditorMode.Both:
									pos = CalculatePosition (StartPosition, EndPosition, ConvertCureToVector (acurve, i * precision));
									break;
								case EditorMode.Details:
									pos = CalculatePosition (StartPosition, EndPosition, ConvertVectorCure (position, i * precision));
									break;
						}
					pss.Add (pos);
				}
				pss.Add (EndPosition);
				return pss;

		}

		/// <summary>
		/// Same stepping as GetPrecision, but it feeds StartDirection and EndDirection through the
		/// angle lerp and uses bcurve in Both mode.
		/// </summary>
		public List<Vector3> GetPrecisionDirection(float precision)
		{
				List<Vector3> pss = new List<Vector3> ();
				for (int i = 0; i <= 1/ precision; i++) {
					Vector3 pos =  Vector3.zero;
						switch (editorMode) {
								case EditorMode.Only:
									pos = CalculateRotation (StartDirection, EndDirection, ConvertCureToVector (acurve, i * precision));
										break;
								case EditorMode.Both:
									pos = CalculateRotation (StartDirection, EndDirection, ConvertCureToVector (bcurve, i * precision));
									break;
								case EditorMode.Details:
									pos = CalculateRotation (StartDirection, EndDirection, ConvertVectorCure (rotation, i * precision));
										break;
						}
					pss.Add (pos);
				}
				pss.Add (EndDirection);
				return pss;
		}

		[Serializable]
		public class TweenOverEvent:UnityEvent
		{
		}
		public TweenOverEvent OnOver = new TweenOverEvent();
		public float fadeTime =1f;

}
[System.Serializable]
public class VectorCurve{

		 	public AnimationCurve x;
			public AnimationCurve y;
			public AnimationCurve z;
			public VectorCurve()
			{
					x = AnimationCurve.Linear (0,0,1,1);
					y = AnimationCurve.Linear (0, 0, 1, 1);
					z = AnimationCurve.Linear (0, 0, 1, 1);
			}
			/// <summary>
			/// Stores one curve reference on all three axes, so later edits to that curve affect
			/// every axis.
			/// </summary>
			public void SetCurve(AnimationCurve c)
			{
					x = c;
					y = c;
					z = c;
			}
			/// <summary>
			/// For each key index in a that lies past b's last key, a's key is appended to b; for
			/// earlier indices, time and value are written into b.keys[i].
			/// </summary>
			void CopyCurveAttribute(AnimationCurve a,AnimationCurve b)
			{
					for (int i = 0; i < a.length; i++) {
							if (b.length - 1 < i) {
								b.AddKey (a.keys [i]);
							} else {
								b.keys [i].time = a.keys [i].time;
								b.keys [i].value = a.keys [i].value;	
							}
					}
			}
}
