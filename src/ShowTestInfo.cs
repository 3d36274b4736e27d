/*
 * Shows frames per second in a UI Text, recomputed every half second of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTestInfo : MonoBehaviour
{
    private const float fpsMeasurePeriod = 0.5f;
    private const string display = "{0} FPS";
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;
    
    public Text info;

    // Use this for initialization
    void Start()
    {
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }

    // Update is called once per frame
    void Update()
    {
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // Frames counted over 0.5 s are doubled, e.g. 30 frames gives 60 FPS.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // Advancing by the fixed period instead of from the current time keeps the windows
            // back to back.
            m_FpsNextPeriod += fpsMeasurePeriod;
            info.text = string.Format(display, m_CurrentFps);
        }
    }
}
