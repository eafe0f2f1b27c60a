// Stand-in for the Facebook plug-in, a sign-in and posting service that is not rebuilt here: it
// signs in to nothing and posts nowhere, and says on the console what it was asked to do.
using System;

public static class FacebookUnityPlugin
{
    public static void Init(string appId, string[] permissions) =>
        Console.WriteLine("Facebook: init " + appId + ", asking for " + string.Join(", ", permissions));

    public static void Login() => Console.WriteLine("Facebook: login");

    public static void PostMessage(string message) => Console.WriteLine("Facebook: post message \"" + message + "\"");

    public static void PostPhoto(byte[] photo) => Console.WriteLine("Facebook: post photo, " + photo.Length + " bytes");
}
