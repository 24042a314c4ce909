/*
 * Base for text labels: Awake caches the exSpriteFont that subclasses write to.
 */
using UnityEngine;

public class Label : MonoBehaviour
{
	protected exSpriteFont spriteFont;
	
	protected virtual void Awake()
	{
		spriteFont = GetComponent<exSpriteFont>();
	}
}
