/*
 * Information panel choices: user info, settings, about, or proposal.
 */
using UnityEngine;

namespace E
{
    public enum InformationPanel
    {
        None,
        UserInformation,
        Set,
        About,
        Proposal,
    }
}
