/*
 * Stand-in for the Facebook SDK (Facebook.Unity): Init marks the SDK initialised and calls back;
 * ActivateApp and LogPurchase print what they would send.
 */
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            UnityEngine.Debug.Log("FB.ActivateApp");
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("FB.LogPurchase: " + logPurchase + " " + currency);
        }
    }
}
