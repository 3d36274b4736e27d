/*
 * Runs a text command console. Commands are registered by name into two static dictionaries, one
 * for handlers with no argument and one for handlers taking an int. The Instance getter builds the
 * console UI on first access: an InputField with a dark background, a placeholder and a text
 * child, parented under HintInfoManage.Instance and kept across scene loads. On HideConsole,
 * InputOrder reads the typed line, splits off an optional integer argument, invokes the matching
 * handler, and reports success or errors through HintInfoManage.ShowHint.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

namespace VelreNex
{
		public class ConsoleCenter : MonoBehaviour {
		
				public delegate void ConsoleCall();
				public delegate void ConsoleCall_Int(int appendOrder = 0);
				/// <summary>
				/// 控制台界面
				/// </summary>
				public static InputField inputField;
				/// <summary>
				/// 所有命令器
				/// </summary>
				public static Dictionary<string, ConsoleCall> consoleAllOrderFunction = new Dictionary<string, ConsoleCall>();
				/// <summary>
				/// Int-taking commands live in a separate table, so one name can exist in both.
				/// InputOrder chooses the table by whether an argument was typed.
				/// </summary>
				public static Dictionary<string, ConsoleCall_Int> consoleAllOrderFunction_int = new Dictionary<string, ConsoleCall_Int>();
				public List<string> hostoryOrder = new List<string>();
				public string nowOrder ;
		
				/// <summary>
				/// A duplicate key is logged and ignored, so the first handler registered under
				/// that name stays.
				/// </summary>
				public static void RegisterCallFunction(string key, ConsoleCall call)
				{
						//注意键值不能重复
						if (!consoleAllOrderFunction.ContainsKey(key))
						{
								Debug.Log("成功注册命令函数:" + key);
								consoleAllOrderFunction.Add(key, call);
						}else
						{
								Debug.Log("注册命令函数失败:"+key);
						}
				}
				/// <summary>
				/// Unlike the other overload, a duplicate key here is dropped without a log.
				/// </summary>
				public static void RegisterCallFunction(string key, ConsoleCall_Int call)
				{
					//注意键值不能重复
					if (!consoleAllOrderFunction_int.ContainsKey(key))
					{
						Debug.Log("成功注册命令函数:" + key);
						consoleAllOrderFunction_int.Add(key, call);
					}
				}
				void Start()
				{
						InitialConsole();
				}
		
				/// <summary>
				/// The indexer throws KeyNotFoundException for an unknown name, and InputOrder
				/// catches that to report it.
				/// </summary>
				public void CallOrder(string call)
				{
						consoleAllOrderFunction[call].Invoke();
				}
			
				public void CallOrder(string call,int value)
				{
					consoleAllOrderFunction_int[call].Invoke(value);
				}


				/// <summary>
				/// Because the tables are static, a second ConsoleCenter reaching Start would hit
				/// the duplicate path, and the first instance's handlers would stay.
				/// </summary>
				public void InitialConsole()
				{
						//注册 清屏 函数
						RegisterCallFunction("Clean", HintInfoManage.CleanHint);
						//注册帮助函数
						RegisterCallFunction("Help", PrintAllOrder);
						//注册初始化控制台大小函数
						RegisterCallFunction("ReSize", ReviseSize);
				}

				/// <summary>
				/// Numbers commands consecutively across both tables, listing plain commands first.
				/// </summary>
				void PrintAllOrder()
				{
						int i = 1;
						foreach(string k in consoleAllOrderFunction.Keys)
						{
								HintInfoManage.ShowHint("命令"+i+": "+k);
								i++;
						}
						foreach (string k in consoleAllOrderFunction_int.Keys)
						{
							HintInfoManage.ShowHint("命令" + i + ": " + k);
							i++;
						}
				}

				public void ShowConsole()
				{
						this.gameObject.SetActive(true);
						inputField.ActivateInputField();
				}
				/// <summary>
				/// InputOrder must run before the field is cleared on the lines below, or the typed
				/// command would already be gone.
				/// </summary>
				public void HideConsole()
				{
						this.gameObject.SetActive(false);
						InputOrder();	
						inputField.DeactivateInputField();
						inputField.Rebuild(CanvasUpdate.MaxUpdateValue);
						inputField.text = string .Empty;
						inputField.textComponent.text = string.Empty;
						//跳出停缓输入
				}
		
				private static ConsoleCenter _Instance ;
				/// <summary>
				/// 函数暂时 没有转移缓存区 或者 保存历史记录 需要使用委派缓存数据
				/// </summary>
				public void InputOrder()
				{
						// The command is taken from textComponent.text, the displayed text, while
						// the success hint at the end echoes inputField.text.
						if (inputField.text == string.Empty)
								return;
						//只取其值
						string call = inputField.textComponent.text;
						string appendCall=string.Empty;
						int value=0;
						//置空缓冲区
						inputField.textComponent.text = string.Empty;
						// Only the first two space-separated parts are used, so "ReSize 3 x" looks
						// up ReSize in the int table with 3. An argument such as -5, 2.5 or an
						// empty one from a trailing space fails isNumber, and the command is not
						// run.
						if(call.Contains(" "))
						{
							   string[] vs = call.Split(' ');
									if (vs.Length >= 2) {
											call = vs[0];
											appendCall = vs[1];
										if(isNumber(appendCall))
										{
											value = int.Parse(appendCall);
										}else
										{
											HintInfoManage.ShowHint("Error!附带参数不是整数!",Color.red,5);
											//提示错误
											return;
										}
						       }
						}
						// Any other exception from a handler is caught and shown with its message,
						// so a failing command does not propagate out of HideConsole.
						try {
								//无附带参数时直接调用
								if (appendCall == string.Empty) {
										CallOrder(call);
								}
								else
									CallOrder(call,value);
						} catch (KeyNotFoundException) {
								HintInfoManage.ShowHint("Error!不存在该指令->"+call, Color.red, 5);
								return;
						} catch (Exception e) {
								HintInfoManage.ShowHint("Error!"+call+"->"+e.Message, Color.red, 5);
								return;
						}
				    //提示执行命令
						HintInfoManage.ShowHint("执行命令: " + inputField.text, new Color(0.45f, 1, 0.3f), 5);
				}

				private void ReviseSize()
				{
						RectTransform rect = Instance.GetComponent<RectTransform>();
						rect.anchoredPosition = new Vector2(175, 15);
						rect.sizeDelta = new Vector2(175, 30);
				}

				/// <summary>
				/// 属性构造
				/// </summary>
				public static ConsoleCenter Instance
				{
						get{
					// inputField is static and assigned only here, so ShowConsole, HideConsole and
					// InputOrder rely on Instance having been read first.
					if (_Instance == null)
					{
						GameObject go = new GameObject("LP控制台");
						_Instance = go.AddComponent<ConsoleCenter>();
						HintInfoManage.Instance.gameObject.AddComponent<GraphicRaycaster>();
								//生成背景框
								Image image = go.AddComponent<Image>();
								image.color = new Color(0.1f, 0.1f, 0.1f,1);
								//准备输入控制框架
								inputField = go.AddComponent<InputField>();
						go.transform.SetParent(HintInfoManage.Instance.transform);
						RectTransform rect = go.GetComponent<RectTransform>();
						//初始化大小
						rect.anchorMax = new Vector2(1, 0);
						rect.anchorMin = Vector2.zero;
						rect.anchoredPosition = new Vector2(0,15);
								rect.sizeDelta = new Vector2(0, 30);
								Debug.Log("当前宽度:" + rect.sizeDelta.x);
						//建立占位符
						GameObject placeHolder = new GameObject("Placeholder");
						placeHolder.transform.SetParent(go.transform);
						Text txt = placeHolder.AddComponent<Text>();
						//设置初始文字
						txt.text = "输入命令:";
						txt.font = Resources.Load<Font>(HintInfoManage.HintFontPath);
						RectTransform rectph = placeHolder.GetComponent<RectTransform>();
						rectph.anchorMax = new Vector2(0.5f, 0);
						rectph.anchorMin = new Vector2(0.5f, 0);
						rectph.anchoredPosition = new Vector2(10, -3.5f);
						rectph.sizeDelta = new Vector2(10, -3.5f);
						txt.color = new Color(1, 1, 1, 0.5f);
						txt.alignment = TextAnchor.MiddleLeft;
						//创立指令
						GameObject inputOrder = new GameObject("InputOrder");
						inputOrder.transform.SetParent(go.transform);
						Text order = inputOrder.AddComponent<Text>();
						order.font = Resources.Load<Font>(HintInfoManage.HintFontPath);
						RectTransform rectOrder = inputOrder.GetComponent<RectTransform>();
						rectOrder.anchorMax = Vector2.one;
						rectOrder.anchorMin = Vector2.zero;
						rectOrder.anchoredPosition = new Vector2(10, -3.5f);
						rectOrder.sizeDelta = new Vector2(10, -3.5f);
						order.color = new Color(1, 1, 1, 1f);
						order.alignment = TextAnchor.MiddleLeft;
						inputField.textComponent = order;
						inputField.placeholder = txt;
						DontDestroyOnLoad(go);                    
					}
					return _Instance;
			}
		
		}
				/// <summary>
				/// Requires every character to be a digit and the value to fit in an int. For
				/// example, 99999999999 is rejected here instead of overflowing int.Parse later.
				/// </summary>
				public bool isNumber(string s)
				{
					Regex reg = new Regex(@"^\d+$");
					if (reg.IsMatch(s) && int.TryParse(s, out _))
					{
						return true;
					}
					else
						return false;
				}
		}
}
