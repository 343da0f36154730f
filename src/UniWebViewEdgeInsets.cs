using UnityEngine;
using System;

/// <summary>
/// Defines the edge insets offsets for the <c>UniWebView</c>.
/// </summary>
[Serializable()]
public class UniWebViewEdgeInsets {

  public int top, left, bottom, right;

  /// <summary>
  /// Initialize the insets value with the specific values at the beginning.
  /// </summary>
  public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
    top = aTop;
    left = aLeft;
    bottom = aBottom;
    right = aRight;
  }

  /// <summary>
  /// Hash sums all four sides, so (1,2,3,4) and (4,3,2,1) share a hash; Equals still tells them
  /// apart.
  /// </summary>
  public override int GetHashCode() {
    return (top + left + bottom + right).GetHashCode();
  }

  public override bool Equals(object obj) {
    // Types must match exactly, so a subclass never equals a base instance.
    if ((obj == null) || !(base.GetType() == obj.GetType())) {
      return false;
    }

    UniWebViewEdgeInsets i = (UniWebViewEdgeInsets)obj;
    return (top == i.top) && (left == i.left) && (bottom == i.bottom) && (right == i.right);
  }

  public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
    // Null on the left is handled here, so two nulls compare equal.
    if (ReferenceEquals(inset1, null)) {
      return ReferenceEquals(inset2, null);
    }
    return inset1.Equals(inset2);
  }

  public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
    return !(inset1 == inset2);
  }
}
