/*
 * A chunk's text label at a normalized position, optionally on a lane and with an arrow;
 * ReverseText mirrors it horizontally.
 */
using UnityEngine;

[System.Serializable]
public class ChunkText
{
	public enum ArrowPosition
	{
		Left,
		Right,
		Up,
		Down,
	}

	public string text = string.Empty;
	public Vector2 normalizedPos = Vector2.zero;
	public bool isOnLane;
	public int laneNumber;
	public bool hasArrow;
	public ArrowPosition pos;
	public int arrowZRotation;

	public void ReverseText()
	{
		if (isOnLane)
		{
			// Mirrors lanes 0 to 3, so lane 1 becomes lane 2.
			laneNumber = 3 - laneNumber;
		}

		normalizedPos = new Vector2(1.0f - normalizedPos.x, normalizedPos.y);

		if (hasArrow)
		{
			if (pos == ArrowPosition.Left)
			{
				pos = ArrowPosition.Right;
			}
			else if (pos == ArrowPosition.Right)
			{
				pos = ArrowPosition.Left;
			}

			// Toggles between 315 and 225; any other angle becomes 315.
			if (arrowZRotation == 315)
			{
				arrowZRotation = 225;
			}
			else
			{
				arrowZRotation = 315;
			}
		}
	}
}
