/*
 * Counts the integer shown in a Text component from its current value to a new one, keeping a text
 * prefix in front of it. In timer mode the value follows the elapsed time divided by changeTime.
 * In speed mode the per-frame step keeps growing. Both modes snap to the target at the end, then
 * ResetData runs the queued callback and clears the state. With ignoreTimeScale the count keeps
 * running while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

using DarkTonic.MasterAudio;
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour
{
    Text text;
	public bool isSpeedIncrease = false;
	public Action EndEvent;
	public bool isStartChange = false;
    int targetNum = 0;
    int currentNum = 0;
    int startNum;
    bool upChange;
	bool downChange;
	float addNum;
    public float changeTime = 1;
    public float speed = 1;
    public bool ignoreTimeScale = true;

    string prefix = "";
	public string soundName = string.Empty;
	bool isEnd = false;
	
	float nowTime = 0;
	float GetTargetNum()
	{
		return targetNum-startNum;
	}
    public void ChangeNum(string prefix, int num, Action eve = null, bool isspeed = false, float time = -1)
    {
		  
        this.prefix = prefix;
        ChangeNum(num, eve, isspeed, time);
    }
    public void ChangeNum(int num, Action eve = null, bool isspeed = false, float time = -1)
    {
        // 0 means the value is not yet known, so it is read back from the trailing number in the
        // text. ResetData sets it to 0 for this reason.
        if (currentNum == 0)
        {
            currentNum = GetNume();
        }


		// A request for the value already shown returns at once and its callback is never run.
		if(currentNum == num)
		{
			
			return;
		}
		
		// Callbacks are added to EndEvent, so several can pile up until the next finish. Only an
		// exact repeat of the whole current delegate is skipped.
		if(eve!=null&&EndEvent!=eve){
			EndEvent+=eve;
		}

		if(currentNum<num)
		{
			upChange = true;
		}
		else
		{
			downChange = true;
		}

		if(ignoreTimeScale)
		{
			nowTime = Time.unscaledTime;
		}
		else
		{
			nowTime = Time.time;
		}
		// While a count runs, only the target and the start clock are replaced; the sound,
		// changeTime and startNum stay as they are.
		if(isStartChange)
		{
			targetNum = num;
			return; 
			
		}
		if(time > 0)
		{
			changeTime = time;
		}

        if (soundName != string.Empty)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound(soundName);
        }

		startNum = currentNum;
		
		targetNum = num;
		isStartChange = true;
	}


	void ResetData()
	{
		// The event fires first and all state is cleared after it.
		if(EndEvent!=null)
		{
			EndEvent();
		}
		
		EndEvent = null;
		addNum = 0;
		currentNum = 0;
		prefix = string.Empty;
		isEnd = false;
		upChange = false;
		downChange = false;
		isStartChange = false;
        if (soundName != string.Empty)
        {
            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound(soundName);
        }
    }
    public int GetNume()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // The text may still hold the last change's prefix; only the number at its end is read.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(text.text, @"-?\d+$").Value);
    }
	void Start()
	{
        text = GetComponent<Text>();

	}
	[ContextMenu("测试转换")]
	void TestChange()
	{
		ChangeNum(1000,null,false,-1);
	}
	void Update()
	{
        if (!isStartChange)
        {
            return;
        }

        {
            if (!isSpeedIncrease)
            {
                TimerChange();
            }
            else
            {
                SpeedChange();
            }
        }
    }
	void SpeedChange()
	{
		if(upChange)
		{
            // addNum grows by speed*deltaTime each frame and the whole of it is added, so the
            // steps accelerate. With speed 60 at 60 fps the steps are 1, 2, 3 and so on. Below 1
            // the cast gives a step of 0.
            currentNum += (int)GetAddNum();
            text.text = prefix+ currentNum;
			if(currentNum>=targetNum)
			{
                text.text = prefix+targetNum;
				ResetData();
			}
		}
		else if(downChange)
		{
            currentNum -= (int)GetAddNum();
            text.text = prefix + currentNum;
			if(currentNum<=targetNum)
			{
                text.text = prefix+targetNum;
				ResetData();
			}
		}
	}
	void TimerChange()
	{
        float changeNum = (GetAddNum());
        // Start 100, target 300, changeTime 1, 0.25 s elapsed gives 100 + (int)(200*0.25) = 150.
        // Counting down from 300 to 100 gives 250.
        currentNum = startNum + (int)(GetTargetNum()* (changeNum));
		if(changeNum>=1)
		{
			currentNum = targetNum;
			isEnd =  true;
		}
        text.text = prefix + currentNum;
		if(isEnd)
		{
			ResetData();
		}
	}
	float GetAddNum()
	{
		
		if(!isSpeedIncrease)
		{
			if(ignoreTimeScale)
			{
            	return (Time.unscaledTime - nowTime)/changeTime;
			}
			else
			{
				return (Time.time - nowTime)/changeTime;
			}
		}
		else
		{
			// In speed mode the sum over frames is kept in addNum rather than worked out from the
			// start time.
			if(ignoreTimeScale)
			{
				addNum+=speed*Time.unscaledDeltaTime;
			}	
			else
			{
				addNum+=speed*Time.deltaTime;
			}

			return addNum;
		}
	}
}
