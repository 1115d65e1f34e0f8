/*
 * A tap target whose label alpha pulses in a loop. When tapped, it messages a configured receiver,
 * switches from the main scene to the game scene, and starts the game half a second later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using I2.Loc;

public class TabToStart :TouchableLayout
{
  public TextMeshProUGUI text;

  public GameObject sendee;
  public string func;
  public GameRoot arg;

  void Awake()
  {
    LeanTween.value(gameObject, onUpdateValue, 0, 1.0f, 0.75f).setEase(LeanTweenType.easeInOutQuart).setLoopPingPong();
  }

  public override void onClick()
  {
    // Nothing happens unless both sendee and func are set.
    if(sendee != null && !string.IsNullOrEmpty(func))
    {
      sendee.SendMessage(func, arg);
      UI.HideScene(UI.Scene.Main);
      UI.ShowScene(UI.Scene.Game);
      LeanTween.delayedCall(0.5f, onCompleteDelay);
    }
  }

  void onCompleteDelay()
  {
    GameManager.GameStart();
  }

  void onUpdateValue(float value)
  {
    text.color = new Color(this.text.color.r, this.text.color.g, this.text.color.b, value);
  }
}
