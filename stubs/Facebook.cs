// Stand-in for the Facebook SDK (Facebook.Unity, and LogView of its examples), a sign-in service:
// Init calls back, a login is granted, and a shared link is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }

    class LoginResult : ILoginResult
    {
        public override string ToString() => "login granted";
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken => FB.IsLoggedIn ? new AccessToken() : null;
        public override string ToString() => "access token";
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; internal set; }
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Logs in at once and ignores the permissions, while the real SDK asks the user first and
        /// may report a cancel or an error.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            callback?.Invoke(new LoginResult());
        }

        /// <summary>
        /// Never calls back, unlike the real SDK.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) =>
            Debug.Log("[facebook] shared " + contentURL);
    }
}

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        public static void AddLog(string log) => Debug.Log("[facebook] " + log);
    }
}
