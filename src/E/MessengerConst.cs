/*
 * String constants naming events for connection, code timers, gestures, resolution, scrolling and
 * list or user updates, each equal to its own identifier. A string key like these fits the
 * string-keyed event table in Messenger, where a listener receives a broadcast only when both use
 * the exact same key, so two constants must never share a value.
 */
using UnityEngine;

namespace E
{
    public static class MessengerConst
    {
        public const string OnConnectLSSuccess = "OnConnectLSSuccess";
        public const string OnSnsCodeTimeUpdate = "OnSnsCodeTimeUpdate";
        /// <summary>
        /// The general swipe name stands beside separate right and left swipe names, so a listener
        /// can take either every swipe or one direction.
        /// </summary>
        public const string SwipeEvent = "SwipeEvent";
        public const string SwipeRightEvent = "SwipeRightEvent";
        public const string SwipeLeftEvent = "SwipeLeftEvent";
        public const string AndroidReturnEvent = "AndroidReturnEvent";
        public const string PinchEvent = "PinchEvent";
        public const string LongPressEvent = "LongPressEvent";
        public const string TapPressEvent = "TapPressEvent";
        public const string OnGroupColliderBgStateChange = "OnGroupColliderBgStateChange";
        public const string OnResolutionChanged = "OnResolutionChanged";
        public const string OnScrollBarChanged = "OnScrollBarChanged";
        public const string UpdateIndexChartInfo = "UpdateIndexChartInfo";
        public const string UpdateMoveDown = "UpdateMoveDown";
        public const string UpdateMyOtherUserItem = "UpdateMyOtherUserItem";
        public const string CreateTime = "CreateTime";
        public const string UpdateCommissionItem = "UpdateCommissionItem";
        public const string UpdateSearchCommissionItem = "UpdateSearchCommissionItem";
        public const string UpdateMyMessageItem = "UpdateMyMessageItem";
        public const string OnUpdateUserInformation = "OnUpdateUserInformation";
    }
}
