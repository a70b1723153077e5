/*
 * Four arrow directions numbered 0 to 3, plus None as 4.
 */
using UnityEngine;

public enum Arrow
{
	Up = 0,
	Left = 1,
	Down = 2,
	Right = 3,
	None = 4,
}
