/*
 * Holds the dashboard chart's scene references and forwards four button clicks to
 * UICtrlIndexPanel. The controller reads seven points and value labels, six lines and time labels,
 * and four axis labels, so the arrays need at least those lengths.
 */
using UnityEngine;

public class UIViewIndexPanel : UIViewBase
{
    public E.UICtrlIndexPanel uictrl;
    
    public Transform[] pionts;
    public UISprite[] lines;
    public UILabel[] times;
    public UILabel[] averageVale;
    public UILabel[] showValue;
    public UITexture texture;
    
    public void OnClickMyActivity()
    {
        uictrl.OnClickMyActivity();
    }
    
    public void OnClickIntegral()
    {
        uictrl.OnClickIntegral();
    }
    
    public void OnClickCreateAccount()
    {
        uictrl.OnClickCreateAccount();
    }
    
    public void OnClickDallaNor()
    {
        uictrl.OnClickDallaNor();
    }
}
