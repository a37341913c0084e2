// Stand-in of the Android ad and sign-in bridge: a plain stand-in of an ad and sign-in service, not the
// service. Each call writes what was asked, with its argument, to standard output. No ad is ever
// loaded, so viewVideo fails as the bridge does without a loaded ad, and no watched video is reported.
using System;

namespace com.obterel.comms
{
    public static class MyGet
    {
        public static int getShowAdStatus()
        {
            Log("getShowAdStatus");
            return 0;
        }

        public static void showAd()
        {
            Log("showAd");
        }

        public static void exit()
        {
            Log("exit");
        }

        public static void viewVideo()
        {
            Log("viewVideo");
            throw new InvalidOperationException("no rewarded video loaded");
        }

        public static void showBan(int flag)
        {
            Log("showBan " + flag);
        }

        /// <summary>0: not signed in.</summary>
        public static int login()
        {
            Log("login");
            return 0;
        }

        public static void log(string msg)
        {
            Log("log " + msg);
        }

        public static void callFeeds(int type)
        {
            Log("callFeeds " + type);
        }

        private static void Log(string call)
        {
            Console.WriteLine("MyGet." + call);
        }
    }
}
