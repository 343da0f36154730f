/*
 * Carries whether a tip is needed and its entry position.
 */
using UnityEngine;
public struct ShowTipsData
{
	public bool NeedTips;
	public Vector3 EnterPos;
}
