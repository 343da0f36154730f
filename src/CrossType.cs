using UnityEngine;

/// <summary>
/// Values are implicit in declared order; reordering changes the stored integers.
/// </summary>
public enum CrossType
{
	BoomLeft,//躲右横杠
	TopLeft,//拉左横杠
	BoomRight,//躲左横杠
	TopRight,//拉右横杠
	NotCross,//不再区间
	Contain,//区间包含
}
