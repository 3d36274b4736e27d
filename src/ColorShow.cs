/*
 * Copies a UI Text's color, even in edit mode, into a serialized holder that also keeps the
 * color's channels as text.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ColorShow : MonoBehaviour {

    public Text targetText;

    public Color32 targetColor;

    public ColorValue currentMax = new ColorValue();

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (targetText != null)
        {
            targetColor = targetText.color;
        }
        currentMax.SetColor(targetColor);
    }
}
[System.Serializable]
public class ColorValue
{
    public Color32 color = Color.white;

    public string value = string.Empty;

    public void SetColor(Color32 targetColor)
    {
        color = targetColor;
        // Color32.ToString gives "RGBA(255, 0, 0, 255)"; dropping the first five characters and
        // the closing parenthesis leaves "255, 0, 0, 255".
        value =  color.ToString().Substring(5);
        value = value.Substring(0, value.Length - 1);
    }
}
