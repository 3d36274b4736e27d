/*
 * Two-step scene switch: the static targetScene carries the scene name across the load of the
 * loading scene, where Start streams the target in without activating it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 经过加载场景切换场景: LoadScene 记下目标场景并打开加载场景,
/// 加载场景中的 Loading 后台加载目标场景, value (0..1) 给进度条读取.
/// </summary>
public class Loading : MonoBehaviour
{
    static string targetScene;

    public float value;

    public static void LoadScene(string sceneName, string loadingSceneName = "Loading")
    {
        targetScene = sceneName;
        Application.LoadLevel(loadingSceneName);
    }

    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAsync(targetScene);
        async.allowSceneActivation = false;
        // 进度最多到 0.9, 之后等待激活
        while (value < 1f)
        {
            // Progress is scaled so that 0.9 maps to 1; for example 0.45 becomes 0.5. MoveTowards
            // limits the change to unscaled delta time per frame, so the bar needs at least one
            // second to fill, even when the game is paused.
            value = Mathf.MoveTowards(value, async.progress / 0.9f, Time.unscaledDeltaTime);
            yield return null;
        }
        async.allowSceneActivation = true;
    }
}
