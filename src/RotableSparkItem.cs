/*
 * Switches the sprite's sorting order between two inspector-set values, so turning changes which
 * sprites it draws over; higher orders draw on top.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RotableSparkItem : MonoBehaviour
{
	private SpriteRenderer _spriteRenderer;

	public int LeftIndex = 19;

	public int RightIndex = 16;

	public void Awake()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void TurnLeft()
	{
		_spriteRenderer.sortingOrder = LeftIndex;
	}

	public void TurnRight()
	{
		_spriteRenderer.sortingOrder = RightIndex;
	}
}
