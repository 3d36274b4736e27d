/*
 * Base for a label that counts to a new number. OnEnable starts the DoUpdate coroutine, which
 * subclasses override to poll a value, and OnDisable stops it. FreashCoins shows the first value
 * directly; each later change counts the text from its displayed number over one second and plays
 * the "GetReward" sound through MasterAudio. FreshFlag blocks new targets while a count is
 * running, and money holds the latest target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class NumberShowWithAnim : MonoBehaviour
{
    #region Public Fields

    public Text text;

    #endregion Public Fields

    #region Private Fields

    /// <summary>
    /// The starting value is replaced by the first FreashCoins call, because firstEnter forces a
    /// direct assignment.
    /// </summary>
    private int money = 232;
    private bool firstEnter = true;
    private IEnumerator updateRoutine;
    #endregion Private Fields

    #region Private Methods

    private void Start()
    {

    }

    #endregion Private Methods

    #region Public Methods and Operators

    public virtual void OnEnable()
    {
        StartUpdate();
    }

    public virtual void OnDisable()
    {
        StopUpdate();
        // Disabling stops the count before its callback runs: show the final number and allow
        // counting again.
        if (!FreshFlag)
        {
            text.text = money.ToString();
            FreshFlag = true;
        }
    }

    public void StartUpdate()
    {
        // The IEnumerator is kept so StopUpdate can stop this exact coroutine.
        updateRoutine = DoUpdate();
        StartCoroutine(updateRoutine);
    }

    public void StopUpdate()
    {
        if (updateRoutine != null)
        {
            StopCoroutine(updateRoutine);
            updateRoutine = null;
        }
    }

    public virtual IEnumerator DoUpdate()
    {
        yield return null;
    }

    private bool FreshFlag = true;

    public void FreashCoins(int targetNumber)
    {
        // Values that arrive during a count are dropped; the next poll delivers them again once
        // the count ends.
        if (!FreshFlag)
        {
            return;
        }

        // On the first call the target is shown immediately, and because money now equals it, no
        // count follows.
        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }
        if (targetNumber != money)
        {
            FreshFlag = false;
            money = targetNumber;
            // The count starts from the displayed text, so the text must hold a plain integer such
            // as "1200"; any other text makes int.Parse throw.
            int oldNumber = int.Parse(text.text.ToString());
            StartCoroutine(DoAnim(text, oldNumber, targetNumber, 1, () =>
            {
                FreshFlag = true;
            }));

            MasterAudio.PlaySound("GetReward");
        }
    }

    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, Action callback = null)
    {
        float timer = 0f;
        while (timer <= time)
        {
            // When TimeManager.scale is 0, unscaled time is used so the count still advances.
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }

            // The value is a linear blend; from 100 to 300 over 1 second, it shows 150 at 0.25
            // seconds.
            numberText.text = ((int)(from + timer / time * (to - from))).ToString();
            yield return null;
        }
        numberText.text = to.ToString();
        if (callback != null) callback();
    }
    public static class CoroutineUtil
    {
        /// <summary>
        /// Waits by realtimeSinceStartup, so Time.timeScale does not affect it.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
    #endregion Public Methods and Operators
}
