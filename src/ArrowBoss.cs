using UnityEngine;

/// <summary>
/// Same five names and values as Arrow, as its own type.
/// </summary>
public enum ArrowBoss
{
	Up = 0,
	Left = 1,
	Down = 2,
	Right = 3,
	None = 4,
}
