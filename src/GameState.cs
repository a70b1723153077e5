/*
 * Four game states with explicit values, Play 0 through NextLevel 3.
 */
using UnityEngine;

public enum GameState
{
	Play = 0,
	Pause = 1,
	GameOver = 2,
	NextLevel = 3,
}
