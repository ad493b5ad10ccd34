// Stand-in for the Android side's ad service: nothing is paid or served, it only says that an
// interstitial is shown.
using System;

namespace com.am.events {
    public static class Event {
        public static void showInterstitial() {
            Console.WriteLine("Ad: interstitial shown");
        }
    }
}
