/*
 * Fades a full-screen texture in, sends the message to the target at full black, holds for
 * keepTime, fades out and destroys its own object. DoFade builds the object and starts the
 * coroutine. OnGUI draws the texture at the current alpha.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 屏幕淡入黑屏，黑屏时向目标发送消息，停留keepTime后再淡出，结束后销毁自己
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public Texture image;
    public float nowalpha = 0;
    public float fadeTime = 0.5f;
    public float keepTime = 0;
    public GameObject target;
    public string message;

    public static void DoFade(float time, GameObject target, string message, float keepTime)
    {
        FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
        fade.image = Texture2D.blackTexture;
        fade.fadeTime = time;
        fade.target = target;
        fade.message = message;
        fade.keepTime = keepTime;
        fade.StartCoroutine(fade.Fade());
    }

    IEnumerator Fade()
    {
        while (nowalpha < 1)
        {
            // With fadeTime 0.5 at 60 fps, alpha rises about 0.033 per frame and reaches 1 in
            // about 30 frames.
            nowalpha = Mathf.Min(1, nowalpha + Time.deltaTime / fadeTime);
            yield return null;
        }
        //黑屏时通知目标
        if (target != null)
        {
            target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
        yield return new WaitForSeconds(keepTime);
        while (nowalpha > 0)
        {
            nowalpha = Mathf.Max(0, nowalpha - Time.deltaTime / fadeTime);
            yield return null;
        }
        Destroy(gameObject);
    }

    void OnGUI()
    {
        GUI.depth = 0;
        Color oldc = GUI.color;
        // White is used as the tint so that only the transparency changes; the previous GUI color
        // is restored afterwards.
        GUI.color = new Color(1f, 1f, 1f, nowalpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), image);
        GUI.color = oldc;
    }
}
