/*
 * Each frame, turns every touch that begins on this object into an onClick call by casting a ray
 * along +z from the touch's world point. Subclasses override onClick.
 */
using UnityEngine;

public class TouchableLayout : MonoBehaviour
{
	void Update()
	{
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
					RaycastHit hit;

					if (Physics.Raycast(pos, Vector3.forward, out hit) && hit.transform.gameObject == gameObject)
					{
						onClick();
					}
				}
			}
		}
	}

	public virtual void onClick()
	{

	}
}
