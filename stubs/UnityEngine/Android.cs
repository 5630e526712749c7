// Stand-in for Unity's Android bridge (UnityEngine): AndroidJavaClass / AndroidJavaObject reaching a stand-in of the
// game's Java activity (ad and billing services are not rebuilt). The activity answers "X_OnClick" calls the way
// the Java side does with UnitySendMessage: "X_CallBack" with one string, sent on the next frame to every active
// object that has that method.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class UnityPlayerActivity
    {
        static readonly HashSet<string> ads = new HashSet<string> { "Gift1", "ShouHuo_GuangGao", "Exit_Gift" };
        static readonly HashSet<string> purchases = new HashSet<string>
        {
            "OnBuyHookItem1", "OnBuyHookItem2", "OnBuyHookItem3",
            "OnBuyLineItem1", "OnBuyLineItem2", "OnBuyLineItem3",
            "OnBuyCoinItem1", "OnBuyCoinItem2", "OnBuyCoinItem3",
            "ShouHuo", "GuangGao"
        };

        // Whether a purchase goes through; false unless a test sets it.
        public static bool Paid;

        // Ads are always shown ("0"); purchases answer "0" only when paid, and unpaid nothing is sent.
        internal static void Call(string methodName)
        {
            const string suffix = "_OnClick";
            if (!methodName.EndsWith(suffix, StringComparison.Ordinal))
            {
                return;
            }
            string action = methodName.Substring(0, methodName.Length - suffix.Length);
            if (ads.Contains(action) || (Paid && purchases.Contains(action)))
            {
                Engine.androidAnswers.Add(new string[] { action + "_CallBack", "0" });
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly bool activity;

        internal AndroidJavaObject(bool activity)
        {
            this.activity = activity;
        }

        public void Call(string methodName, params object[] args)
        {
            if (activity)
            {
                UnityPlayerActivity.Call(methodName);
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) : base(false)
        {
            this.className = className;
        }

        // "currentActivity" of com.unity3d.player.UnityPlayer is the stand-in activity.
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
                && typeof(T).IsAssignableFrom(typeof(AndroidJavaObject)))
            {
                return (T)(object)new AndroidJavaObject(true);
            }
            return default(T);
        }
    }
}
