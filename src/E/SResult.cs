/*
 * Result codes for sign-in, registration, SMS code and password requests.
 */
using UnityEngine;

namespace E
{
    public enum SResult
    {
        sendFailure,
        telephoneWrong,
        informationLackError,
        passwordContainErrorWord,
        snsCodeError,
        userNameError,
        telephoneError,
        timeError,
        userNameOrPasswordError,
        unRrgister,
        changePasswordSuccess,
        nextStep,
        /// <summary>
        /// Explicit values leave 12 to 15 and 17 to 18 unnamed.
        /// </summary>
        registerSuccess = 16,
        telephoneUsed=19,
    }
}
