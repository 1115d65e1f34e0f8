/*
 * Fades a pooled coin label and its two sprites from opaque to clear over 0.7 seconds, then
 * returns the object to the pool. AwakePoolItem reruns Start, so each reuse restores full alpha
 * and unit scale before the fade starts again.
 */
using UnityEngine;

public class Coin : MonoBehaviour, IPoolItem
{
	public TMPro.TextMeshPro text;
	public tk2dBaseSprite diamondSprite;
	public tk2dBaseSprite addSprite;

	public void AwakePoolItem()
	{
		Start();
	}

	public void OnReleasePoolItem()
	{

	}

	void Start()
	{
		text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
		diamondSprite.color = new Color(diamondSprite.color.r, diamondSprite.color.g, diamondSprite.color.b, 1f);
		addSprite.color = new Color(addSprite.color.r, addSprite.color.g, addSprite.color.b, 1f);

		transform.localScale = Vector3.one;
		// Tweens a value from 1 down to 0, and onUpdateTween writes it as the alpha of all three
		// parts at each step.
		LeanTween.value(gameObject, onUpdateTween, 1f, 0f, 0.7f).setOnComplete(onCompleteTween);
	}

	void onUpdateTween(float value)
	{
		text.color = new Color(text.color.r, text.color.g, text.color.b, value);
		diamondSprite.color = new Color(diamondSprite.color.r, diamondSprite.color.g, diamondSprite.color.b, value);
		addSprite.color = new Color(addSprite.color.r, addSprite.color.g, addSprite.color.b, value);
	}

	void onCompleteTween()
	{
		ObjectPool.Release(gameObject);
	}

	public void setCoinCount(int n)
	{
		text.text = n.ToString();
	}
}
