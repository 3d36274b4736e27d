/*
 * Test behaviour that queues four sample hints at one, three, five and eight seconds after start,
 * and offers button and money handlers that each show a hint.
 */
using UnityEngine;
using UnityEngine.UI;
using VelreNex;

public class hintTest : MonoBehaviour {


    void Start () {
        // Invoke finds these methods by their string names, so renaming one stops it from running
        // without any compile error.
        Invoke("ShowHint1",1);
        Invoke("ShowHint2",3);
        Invoke("ShowHint3",5);
        Invoke("ShowHint4",8);
        UITween.ShowTween("test");
    }
    
    /// <summary>
    /// 测试按钮
    /// </summary>
    public void ClickButton(){
      HintInfoManage.ShowHint("点击按钮!");
    }
    public void Test1 () {
        Debug.Log("测试命令成功");
    }
    public void AddMoney (int money)
    {
        HintInfoManage.ShowHint("获得金钱" + money);
    }
    void ShowHint1 () {
        HintInfoManage.ShowHint("第一句话特别特别特别特别特别特别特别特别特别长");
    }
    void ShowHint2 () {
        HintInfoManage.ShowHint("第2句话",Color.red,5);
    }
    void ShowHint3 () {
        HintInfoManage.ShowHint("第3句话",Color.green,10);
    }
    void ShowHint4 () {
        HintInfoManage.ShowHint("第4句话");
    }
    void ShowHint5 () {
        HintInfoManage.ShowHint("黑屏结束!");
    }
    // Update is called once per frame
    void Update () {
    }
}
