/*
 * Three item kinds with implicit values 0, 1 and 2.
 */
using UnityEngine;

public enum items
{
	Bullet,
	Mang,
	MayBay,
}
