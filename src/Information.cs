using Fendavia.ModMenuCore;

namespace Fendavia.ModMenuCore
{
    internal class Information
    {
        public static string info;

        // Add your info in this file
        static Information()
        {
            // Version of ModMenuCore the game was modified with
            info = "Using ModMenuCore v1.1\n" +
                   "Copyright © Fendavia 2018\n\n" +
                   "There are no Easter eggs here, move on.";
        }
    }
}
