/*
 * User panel choices: none or the index panel.
 */
using UnityEngine;

namespace E
{
    public enum IUserPanel
    {
        None,
        Index
    }
}
