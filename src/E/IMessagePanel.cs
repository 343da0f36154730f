/*
 * Message panel choices: none or the user message panel.
 */
using UnityEngine;

namespace E
{
    public enum IMessagePanel
    {
        None,
        UserMessage
    }
}
