/*
 * Result codes for a request: forbidden, error or success.
 */
using UnityEngine;

namespace E
{
    public enum IResult
    {
        Forbidden,
        Error,
        Success
    }
}
