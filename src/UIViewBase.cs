/*
 * Holds a view's layout offsets, anchor side, related panels, default group id and message
 * handler.
 */
using UnityEngine;
using LitJson;

public class UIViewBase : UIContainer {

	public float	OffsetWidth;

	public float	OffsetHeight;
	
	public UIAnchor.Side	UISideType = UIAnchor.Side.Center;
	
	public UIPanel[] 	RelatedPanels;
	
	public int			DefaultGroupId;
	
	public IUIMessage	MessageHandler;
	
	/// <summary>
	/// Empty here, so subclasses may override it.
	/// </summary>
	protected virtual void InterlinkingUIElement(){}
}
