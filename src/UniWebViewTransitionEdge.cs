/*
 * Edges a web view transition can slide from, or None.
 */
using UnityEngine;

public enum UniWebViewTransitionEdge {
  None, Top, Left, Bottom, Right
}
