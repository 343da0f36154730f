using UnityEngine;

/// <summary>
/// Indicates the preferred orientation of the web view to open. When you transition to showing
/// the webview, the screen orientation would try to match this value first.
/// </summary>
/// <description>
/// This option will not totally disable the orientation of your app. If your game screen is
/// locked as landscape, setting the preferred option to Portrait, does not mean the screen will
/// turn into portrait mode.
/// </description>
public enum UniWebViewOrientation {
  /// <summary>
  /// Portrait is 0 and LandScape 1; an unset field means Portrait.
  /// </summary>
  Portrait, LandScape
}
