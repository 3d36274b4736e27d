/*
 * Drives a UI gauge from a numeric value. Init sets the maximum and a target mark, and FreshInfo
 * turns each new value into a clamped 0..1 targetPercent. Update then eases currentPercent toward
 * that value at a capped rate. Each change of currentPercent goes through FreshPercentInfo, which
 * redraws the label, fill, pole, tint and pointer from that one fraction. The warning icon and the
 * up/down tweens are driven each frame from the same eased value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour
{

    public string head;
    public string middle = "/";
    public string trail = "t";

    public string strFormat = "f0";
    public bool onlyShowPercent;
    public bool onlyShowTotal;
    public bool onlyShowCurrent;

    public Text text;


    public float maxSlot;
    public float targetSlot;
    public float currentSlot;
    public Image currentImage;

    public Image currentTargetImage;
    public Image targetMaxImage;

    public Image colorChangeImage;
    public Color normalColor;
    public Color warningColor;

    /// <summary>
    /// Starts at -1, outside the 0..1 range FreshInfo produces, so the first Update sees a
    /// difference and draws even if nothing synced it.
    /// </summary>
    public float currentPercent  = -1;
    public float targetPercent;
    public Image targetPoleImage;
    public Image currentPoleImage;

    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;

    public Transform rotationPointer;
    public Vector3 targetRotationPointerStartRotation;
    public Vector3 targetRotationPointerEndRotation;

    public Image warningImage;
    public UITween warningTween;
    /// <summary>
    /// Seconds spent in warning before warningTween is shown. It only counts down, and nothing in
    /// this class refills it, so the Show fires at most once unless the field is reset elsewhere.
    /// </summary>
    public float warningTimeLeft = 2;
    /// <summary>
    /// Inclusive band on the 0..1 scale, with x as the lower bound and y as the upper; for example,
    /// (0.8, 1) warns in the top fifth.
    /// </summary>
    public Vector2 warningFillValue;

    /// <summary>
    /// Maximum change of the 0..1 percent per second. The default 100 spans the whole range in one
    /// frame (100 × 1/60 ≈ 1.67), so smaller values are needed for visible easing.
    /// </summary>
    public float maxDelataSpeed = 100;

    public UITween [] upFillTweening;
    public UITween [] downFillTweening;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y)
        {
            ToggleWarning( true );
        }
        else
        {
            ToggleWarning( false );
        }

        //讓數值維持百分比連續增長
        if (currentPercent != targetPercent)
        {
            currentPercent = Mathf.MoveTowards(currentPercent, targetPercent, maxDelataSpeed * Time.deltaTime);
            FreshPercentInfo();
            // This is compared after the step. On the frame the value lands exactly on target,
            // neither is greater, so the up tweens are the ones shown that frame.
            if (currentPercent > targetPercent)
            {
                ToggleFillTweening(downFillTweening, true);
            }
            else
            {
                ToggleFillTweening(upFillTweening, true);
            }



        }
        else
        {
            ToggleFillTweening(upFillTweening, false);
            ToggleFillTweening(downFillTweening, false);
        }


    }
    /// <summary>
    /// Starts only idle tweens and hides only running ones, so calling it every frame does not
    /// restart an animation in progress.
    /// </summary>
    public void ToggleFillTweening(UITween[] targetTweenArray,bool tweenFlag)
    {
        if (tweenFlag)
        {
            for (int i = 0; i < targetTweenArray.Length; i++)
            {
                if (!targetTweenArray[i].isTweening)
                {
                   targetTweenArray[i].Show();
                }
            }
        }
        else
        {
            for (int i = 0; i < targetTweenArray.Length; i++)
            {
                if (targetTweenArray[i].isTweening)
                {
                    targetTweenArray[i].SetHide();
                }
            }
        }
         
    }
    private void ToggleWarning(bool warnFlag)
    {
        if (warningImage == null)
        {
            return;
        }

        if (warnFlag)
        {
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }

            if (warningTimeLeft > 0)
            {
                warningTimeLeft -= Time.deltaTime;
                if (warningTimeLeft <= 0)
                {
                    if (warningTween !=null && !warningTween.isTweening)
                    {
                        warningTween.Show();
                    }
                }
            }

        }
        else
        {
            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }

        }
    }

    /// <summary>
    /// Resets the value to zero and stores the maximum and the target mark; for example, 80 of 100
    /// fills targetMaxImage to 0.8. A max of 0 makes these divisions infinite or NaN instead of
    /// throwing.
    /// </summary>
    public void Init(float max,float target)
    {
        currentSlot = 0;
        maxSlot = max;
        targetSlot = target;
        if (targetMaxImage != null)
        {
            targetMaxImage.fillAmount = targetSlot / maxSlot;
        }
        if (currentPoleImage != null)
        {
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition,targetSlot/maxSlot);
        }
        FreshInfo(0,true);
    }
    public void FreshInfo(float currentValue,bool refreshImmediately = false)
    {

        currentSlot = currentValue;
        // The raw value stays in currentSlot for the label while the fraction is clamped: 30 of
        // 120 gives 0.25, and 150 gives 1 but still prints 150.
        targetPercent = Mathf.Clamp01( currentSlot / maxSlot);
        if (currentTargetImage != null)
        {
            currentTargetImage.fillAmount = targetPercent;

        }
        if (targetPoleImage != null)
        {
            targetPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetPercent);
        }

        if (refreshImmediately)
        {
            currentPercent = targetPercent;
            FreshPercentInfo();
        }
    }
    [ContextMenu("FreshPercentInfo")]
    private void FreshPercentInfo()
    {
        if (text != null)
        {
            // Only the first true flag counts. The default text joins head, current, middle, total
            // and trail; for example, 30 and 120 with the defaults give "30/120t".
            if (onlyShowPercent)
            {
                text.text = currentPercent.ToString(strFormat) + trail;
            }
            else if (onlyShowCurrent)
            {
                text.text = currentSlot.ToString(strFormat) + trail;
            }
            else if (onlyShowTotal)
            {
                text.text = targetSlot.ToString(strFormat) + trail;
            }
            else
            {
                text.text = head + currentSlot.ToString(strFormat) + middle + targetSlot.ToString(strFormat) + trail;
            }
        }
        
        if (currentImage != null)
        {
            currentImage.fillAmount = currentPercent;
        }

        if (currentPoleImage != null)
        {
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }

        if (colorChangeImage != null)
        {
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }

        if (rotationPointer != null)
        {
            // Euler angles are interpolated per component, so a sweep from 0 to 270 passes 135 at
            // half.
            rotationPointer.localRotation = Quaternion.Euler(Vector3.Lerp(targetRotationPointerStartRotation, targetRotationPointerEndRotation, currentPercent));
        }

    }
}
