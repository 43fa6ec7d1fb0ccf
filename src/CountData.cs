/*
 * Holds one character's action counters and formats them as two lines of ratios and counts.
 */
using System;
using System.Linq;
using System.Text;

namespace Vanguard
{
    public class CountData
    {
        public int reflectSuccessCnt;
        public int reflectMissCnt = -1;

        public int throwMissCnt;
        public int throwCnt;
        public int throwHitCnt;
        public int throwYarareCnt;
        public int throwExitCnt;

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The success ratio is reflectSuccessCnt over misses plus successes.
            sb.Append("リフ成功率=").Append((reflectSuccessCnt) + "/" + (reflectMissCnt + reflectSuccessCnt));
            // The throw ratio is throwHitCnt over throwCnt plus throwMissCnt; AppendLine ends the
            // first line here.
            sb.Append(" 投げ命中率=").AppendLine((throwHitCnt) + "/" + (throwCnt + throwMissCnt));
            sb.Append(" 投げ抜け数=").Append(throwExitCnt);
            sb.Append(" 投げ重ねミス数=").AppendLine(throwMissCnt + "");

            return sb.ToString();

        }
    }
}
