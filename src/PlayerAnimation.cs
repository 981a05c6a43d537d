/*
 * Holds one animation name per player action; Serializable lets Unity store it.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerAnimation
{
	public string Idle;
	public string Jump;
	public string Walk;
	public string JumpFall;
	public string JumpUp;
	public string Fire;
	public string Death;
}
