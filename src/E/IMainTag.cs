/*
 * Main tags for the top-level sections, with None for no tag.
 */
using UnityEngine;

namespace E
{
    public enum IMainTag
    {
        None,
        Manage,
        Commision,
        User,
        Message,
        Information,
    }
}
