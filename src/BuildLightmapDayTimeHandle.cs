/*
 * Switches building materials between a day and a night look by writing a "_LightValue" float of 0
 * for day or 1 for night into each one. Every frame, in edit mode as well, it reads the clock of
 * LanvozaDayTimeSystem, and it writes to the materials only when the day/night state flips.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour
{
    public Material[] buildMaterials;
    public float currentLightValue = 0;
    public float dayTimeStart = 9;
    public float dayTimeEnd = 18;

    public bool isDay = true;
    void Start()
    {
        // Applies the serialized isDay once, because the change methods below write only when the
        // state flips.
        SetLightValue(isDay ? 0 : 1);
    }
    void Update()
    {
        Freash();
    }
    void Freash()
    {
        //计算是否在时间范围内
        if (LanvozaDayTimeSystem.GetSington() == null)
            return;
        // Both bounds are exclusive: with the defaults 9 and 18, a nowTime of 12 counts as day,
        // while exactly 9 or 18 counts as night.
        if(LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }
    }
    void ChangeToDay()
    {
        if (!isDay)
        {
            isDay = true;
            SetLightValue(0);
        }
    }
    void ChangeToNight()
    {
        if (isDay)
        {
            isDay = false;
            SetLightValue(1);
        }
    }

    void SetLightValue(float targetLightValue)
    {
        currentLightValue = targetLightValue;
        SetLightValue();
    }
    [ContextMenu("SetLightValue")]
    void SetLightValue()
    {
        for (int i = 0; i < buildMaterials.Length; i++)
        {
            if (buildMaterials[i] != null)
            {
                buildMaterials[i].SetFloat("_LightValue", currentLightValue);
            }
        }
    }
}
