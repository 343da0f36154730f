/*
 * Camera modes: none, simple 2D or advanced 3D.
 */
using UnityEngine;
namespace E
{
    public enum ECameraType
    {
        None,
        Simple2D,
        Advanced3D
    }
}
