// Plain stand-in for EasyMobile's native share sheet (no phone here): prints what would be shared.
using System;

namespace EasyMobile
{
    public static class MobileNativeShare
    {
        public static void ShareScreenshot(string filename, string message, string subject = "", string url = "")
        {
            Console.WriteLine("Share: {0}.png \"{1}\" {2}", filename, message, url);
        }
    }
}
