/*
 * Shows a localized message that slides up into place while fading in over one second, then by
 * default slides back and fades out three seconds later. Two LeanTween value tweens drive the
 * position and alpha callbacks. The object is deactivated only when the fade-out tween completes.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class PopupMessage : MonoBehaviour
{
  public TextMeshProUGUI text;
  public CanvasGroup group;
  public RectTransform transform;

  //----------
  // public
  //----------
  public void show(string textKey, bool isAutoHide = true)
  {
    gameObject.SetActive(true);
    text.text = ScriptLocalization.Get(textKey);

    // The tweened value is written directly to localPosition.y, so the panel moves just one local
    // unit, from -1 to 0.
    LeanTween.value(gameObject, onUpdatePositionTween, -1, 0, 1.0f).setEase(LeanTweenType.easeOutSine);

    LeanTween.value(gameObject, onUpdateAlphaTween, 0, 1.0f, 1.0f).setEase(LeanTweenType.easeOutSine);

    // 3秒後に隠す
    if (isAutoHide)
    {
      LeanTween.delayedCall(3.0f, hide);
    }
  }

  public void hide()
  {
    LeanTween.value(gameObject, onUpdatePositionTween, 0, -1, 1.0f).setEase(LeanTweenType.easeOutSine);

    // Only the alpha tween has the completion callback, but both tweens last 1.0 seconds, so the
    // slide has also finished when the object is deactivated.
    LeanTween.value(gameObject, onUpdateAlphaTween, 1.0f, 0, 1.0f).setEase(LeanTweenType.easeOutSine).setOnComplete(onCompleteHide);
  }

  //----------
  // private
  //----------
  private void onCompleteHide()
  {
    gameObject.SetActive(false);
  }

  private void onUpdatePositionTween(float value)
  {
    this.transform.localPosition = new Vector3(0, value);
  }

  private void onUpdateAlphaTween(float value)
  {
    this.group.alpha = value;
  }
}
