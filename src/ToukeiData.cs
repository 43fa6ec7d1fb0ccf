/*
 * Static state shared by the whole program: a list of battle histories and a set of integer
 * totals, all starting at 0.
 */
using System.Collections.Generic;

namespace Vanguard
{
    public static class ToukeiData
    {
        /// <summary>
        /// Created once when the class is first used and shared by every caller.
        /// </summary>
        public static List<BattleHistory> battleHistoryList = new List<BattleHistory>();

        public static int reverseRitu = 0;
        public static int nagenukeRitu = 0;
        public static int nagenukerareRitu = 0;
        public static int sirihiroiRitu = 0;
        public static int sukasiRitu = 0;
        public static int panasiRitu = 0;
        public static int tobiRitu = 0;
        public static int taikuuRitu = 0;
        public static int nagekasaneMissRitu = 0;
        public static int reflectRitu = 0;
        public static int comboDamageAv = 0;

    }
}
