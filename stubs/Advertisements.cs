// A plain stand-in for the ad service: always ready, and showing an ad writes a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Console.WriteLine("Ad shown (ad service stand-in)");
        }
    }
}
