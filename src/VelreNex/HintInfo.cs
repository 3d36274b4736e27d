/*
 * Shows one timed text hint. InitData resets the reused label, sizes it from its text and
 * activates it. Update waits showtime unscaled seconds, then lerps the color toward a transparent
 * copy of the original. Once the text is nearly invisible, Clear hands the label back to
 * HintInfoManage.RecoverInfo.
 */
using UnityEngine;
using UnityEngine.UI;
namespace VelreNex
{
	public class HintInfo : MonoBehaviour {
			
			public Text showinfo;
			public float showtime;
			public bool isActivate;
			public RectTransform rect;
			public bool isInit;
			public Color nowcolor;
			public bool isFixedlocation;
			public Vector2 nowInfoSize;
			float nowtime;
			bool ishide;

			/// <summary>
			/// Components are fetched only on the first call because the object is reused. The
			/// position is reset to InitShowPosition before CalculateInfoSize shifts it.
			/// </summary>
			public void InitData(string info, Color color,float time, bool bol = false)
			{
					if (!isInit)
					{
							showinfo = GetComponent<Text>();
							rect = GetComponent<RectTransform>();
							isInit = true;
					}
					isFixedlocation = bol;
					nowcolor = color;
					nowcolor.a = 0;
					rect.localScale = Vector3.one;
					rect.anchoredPosition = HintInfoManage.InitShowPosition;
			//处理文本
			CalculateInfoSize(info);
			//显示
			this.gameObject.SetActive(true);
					showinfo.text = info;
					showinfo.color = color;
					showtime = time;
					nowtime = Time.unscaledTime;
					isActivate = true;
					ishide = false;
			Debug.Log(info);
			}

			public void SetAnchoredPosition(Vector2 pos)
			{
					isFixedlocation = true;
					rect.anchoredPosition = pos;
					
			}
			/// <summary>
			/// Counts 15 units per CJK ideograph and 6 per other character. Each time the running
			/// width passes eachRowMaxLengthWidth, a 20-unit row is added and the width restarts.
			/// For example, three rows give a height of 60 and move the rect up by 40.
			/// </summary>
			void CalculateInfoSize(string info)
			{
					     int i = info.Length;
					nowInfoSize = new Vector2(15, 20f);
					float w = 0;
						for (int j = 0; j < info.Length; j++)
						{
						if (info[j] >= 0x4E00 && info[j] <= 0x9FBB)
						{
							w+= 15f;//汉字
						}
						else
						{
							w+= 6f;//字母
						}
					
						if( w >HintInfoManage.eachRowMaxLengthWidth)
						{
							w = 0;
							nowInfoSize.x = HintInfoManage.eachRowMaxLengthWidth;
							//关键是这里 ，进行行数他计算
							nowInfoSize.y += 20f;
						}
						}
				
					if (nowInfoSize.y <= 20f)
					{
						nowInfoSize.x = w;
					}
					rect.sizeDelta = nowInfoSize;
					//原版情况 y轴偏移值只有15  所以 超出部分即为 额外偏移量
					MovePosition(new Vector2(0,nowInfoSize.y- 20f));
			}
			public float GetCharSize(char c)
			{
					return 0f;
			}
			/// <summary>
			/// 单纯位移
			/// </summary>
			/// <param name="pos">Position.</param>
			public void MovePosition(Vector2 pos)
			{
					rect.anchoredPosition += pos;
			}



			void Update()
		{
				if (!isActivate)
				{
						return;
				}
	
					if (!ishide && nowtime + showtime < Time.unscaledTime )
					{
							ishide = true;
					}
						if (ishide)
					{
						// A lerp factor of 5 × deltaTime only approaches zero alpha, so the 0.01
						// threshold is what ends the fade.
						showinfo.color = Color.Lerp(showinfo.color,nowcolor , 5 * Time.unscaledDeltaTime);
						if (showinfo.color.a <= 0.01f)
						{
								Clear();
						}
					}
			}

			public void Clear()
			{	
					isActivate = false;
					HintInfoManage.RecoverInfo(this);
			}



	}

}
