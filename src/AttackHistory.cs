/*
 * Holds one attack's record and formats it as one log line. The constructor fixes the attacker,
 * the move name, hasseiTime and five flags. hit and damage start at 0, and
 * BattleMonitor.recordCombo fills them in as the combo grows.
 */
using System;
using System.Text;

namespace Vanguard
{
    public class AttackHistory
    {
        public int playerNum;
        public String name;
        public int hasseiTime;
        public int hit;
        public int damage;

        public bool reverse;
        public bool atenage;
        public bool sukashi;
        public bool panasi;
        public bool reflectHanKuarai;

        public AttackHistory(int pPlayerNum, String pName, int pHasseiTime, bool pReverse, bool pAtenage, bool pSukashi, bool pPanasi, bool pReflectHanKuarai)
        {
            this.playerNum = pPlayerNum;
            this.name = pName;
            this.hasseiTime = pHasseiTime;
            this.reverse = pReverse;
            this.atenage = pAtenage;
            this.sukashi = pSukashi;
            this.panasi = pPanasi;
            this.reflectHanKuarai = pReflectHanKuarai;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Traced from the tests: playerNum 0, name "2B", hasseiTime 16, hit 2, damage 1000 and
            // only reverse set give "1P 2B 発生16ms 2hit 1000ダメージ リバサ".
            sb.Append(playerNum + 1).Append("P ").Append(name);
            sb.Append(" 発生").Append(hasseiTime).Append("ms");
            sb.Append(" ").Append(hit).Append("hit");
            sb.Append(" ").Append(damage).Append("ダメージ");

            // Each set flag adds its own space-led tag in this fixed order.
            if (reverse) sb.Append(" リバサ");
            if (atenage) sb.Append(" 当て投げ");
            if (sukashi) sb.Append(" すかし");
            if (panasi) sb.Append(" ぱなし");
            if (reflectHanKuarai) sb.Append(" リフ反確");

            return sb.ToString();
        }
    }
}
