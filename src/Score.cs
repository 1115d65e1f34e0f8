/*
 * Every frame writes the rounded GameManager.Score into the label.
 */
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
  public TextMeshProUGUI text;

  private void Start()
  {
  }

  private void Update()
  {
    text.text = Mathf.RoundToInt(GameManager.Score).ToString();
  }
}
