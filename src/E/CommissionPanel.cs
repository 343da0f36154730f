/*
 * Panel choices for commission screens, with None for no panel.
 */
using UnityEngine;

namespace E
{
    public enum CommissionPanel
    {
        None,
        Commission,
        SearchCommissionDetails,
        SearchCommissionResultDetails
    }
}
