/*
 * Manager panel choices: none or the other-user panel.
 */
using UnityEngine;

namespace E
{
    public enum IManagerPanel
    {
        None,
        OtherMyUser
    }
}
