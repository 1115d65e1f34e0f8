/*
 * Spins its RectTransform around Z at 200 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Progress : MonoBehaviour
{
  private RectTransform transform;

  private void Start()
  {
    transform = GetComponent<RectTransform>();
  }

  private void Update()
  {
    transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + 200 * Time.deltaTime);
  }
}
