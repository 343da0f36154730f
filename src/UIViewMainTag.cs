/*
 * View for the main tab bar: each button handler forwards to the matching method on uictrl, and
 * OnSwipe turns left and right swipes into InputManager events.
 */
using UnityEngine;

public class UIViewMainTag : UIViewBase 
{
	public UIButton ManageButton;
	public UIButton CommisionButton;
	public UIButton UserButton;
	public UIButton MessageButton;
	public UIButton InformationButton;
	public UISprite ManageSprite;
	public UISprite CommsionSprite;
	public UISprite UserSprite;
	public UISprite MessageSprite;
	public UISprite InformationSprite;
	public E.UICtrlMainTag uictrl;

	public void OnManageClickHandler()
	{
		uictrl.OnManageClickHandler();
	}
	
	public void OnCommisionClickHandler()
	{
		uictrl.OnCommisionClickHandler();
	}
	
	public void OnUserClickHandler()
	{
		uictrl.OnUserClickHandler();
	}

	public void OnMessageClickHandler()
	{
		uictrl.OnMessageClickHandler();
	}

	public void OnInformationClickHandler()
	{
		uictrl.OnInformationClickHandler();
	}

	/// <summary>
	/// The swipe recognizer sends its swipes here while the tab bar is open.
	/// </summary>
	public void OnSwipe(SwipeGesture gesture)
	{
		// Only left and right swipes are handled; any other direction is ignored.
		if (gesture.Direction == SwipeDirection.Left)
			E.InputManager.Instance.SwipeLeftEvent();
		else if (gesture.Direction == SwipeDirection.Right)
			E.InputManager.Instance.SwipeRightEvent();
	}
}
