/*
 * Polls the game once per timer tick. It attaches to the process, reads both players' characters
 * and starts a new battle when the pairing changes. It then refreshes each player and updates
 * combo records. Last, it reacts to a player entering or leaving KATI_STATE. playerList and
 * CurBattleHistory are shared static state, and startBattle must fill playerList before
 * refreshData or recordCombo run, which the null and character check in monitor ensures.
 */
using System;
using System.Collections.Generic;

namespace Vanguard
{
    public static class BattleMonitor
    {
        public static AbstractChara[] playerList = new AbstractChara[2];

        public static BattleHistory CurBattleHistory;

        /// <summary>
        /// Maps a character id to its concrete class. startBattle creates instances from it with
        /// Activator, so each class needs a public parameterless constructor.
        /// </summary>
        private static Dictionary<AbstractChara.CHARACTER, Type> CHARA_CLASS_MAP = new Dictionary<AbstractChara.CHARACTER, Type>();

        /// <summary>
        /// These flags let each failure message print once per run of failing ticks. A tick that
        /// gets past the check clears its flag, so the message can appear again later.
        /// </summary>
        private static bool isNotFound = false;
        private static bool isUnsupported = false;

        static BattleMonitor()
        {
            CHARA_CLASS_MAP.Add(AbstractChara.CHARACTER.ERI, typeof(EriChara));
            CHARA_CLASS_MAP.Add(AbstractChara.CHARACTER.KAEDE, typeof(KaedeChara));
            CHARA_CLASS_MAP.Add(AbstractChara.CHARACTER.SAKICHAN, typeof(MitonoyaChara));
        }

        public static void monitor()
        {
            if (!MemoryManager.openProcess())
            {
                if (!isNotFound)
                {
                    Form1.addMessageLine("ヴァンガードプリンセスが見つかりません。");
                    isNotFound = true;
                }
                return;
            }
            isNotFound = false;

            AbstractChara.CHARACTER chara1 = MemoryManager.getCharacter(0);
            AbstractChara.CHARACTER chara2 = MemoryManager.getCharacter(1);

            if (!CHARA_CLASS_MAP.ContainsKey(chara1) || !CHARA_CLASS_MAP.ContainsKey(chara2))
            {
                if (!isUnsupported)
                {
                    Form1.addMessageLine("未対応のキャラクターです。");
                    isUnsupported = true;
                    // Clearing the players leaves playerList[0] null, so the next supported tick
                    // goes through startBattle even if the same two characters return.
                    playerList = new AbstractChara[2];
                }
                return;
            }
            isUnsupported = false;

            if (playerList[0] == null || playerList[0].Character != chara1 || playerList[1].Character != chara2)
            {
                startBattle(chara1, chara2);
            }

            playerList[0].refreshData(0);
            playerList[1].refreshData(1);

            for (int i = 0; i < playerList.Length; i++)
            {
                // Each player in turn is the defender and its enemy the attacker, so damage in
                // both directions is checked every tick.
                recordCombo(playerList[playerList[i].EnemyPlayerNum], playerList[i]);
            }

            foreach (AbstractChara player in playerList)
            {
                if (AbstractChara.KATI_STATE == player.State && AbstractChara.KATI_STATE != player.OldState)
                {
                    Form1.addMessage("1P " + playerList[0].myCountData);
                    Form1.addMessage("2P " + playerList[1].myCountData);
                }
                else if (AbstractChara.KATI_STATE != player.State && AbstractChara.KATI_STATE == player.OldState)
                {
                    playerList[0].resetData();
                    playerList[1].resetData();
                }
            }
        }

        private static void startBattle(AbstractChara.CHARACTER pChara1, AbstractChara.CHARACTER pChara2)
        {
            playerList[0] = (AbstractChara)Activator.CreateInstance(CHARA_CLASS_MAP[pChara1]);
            // The " vs " text goes between the two creations, so any text a constructor appends
            // lands on its side; the tests expect the two names followed by a line break.
            Form1.addMessage(" vs ");
            playerList[1] = (AbstractChara)Activator.CreateInstance(CHARA_CLASS_MAP[pChara2]);
            Form1.addMessageLine("");

            playerList[0].EnemyPlayerNum = 1;
            playerList[1].EnemyPlayerNum = 0;

            CurBattleHistory = new BattleHistory();
            ToukeiData.battleHistoryList.Add(CurBattleHistory);
        }

        private static void recordCombo(AbstractChara pAttacker, AbstractChara pDefender)
        {
            // Only a tick where the defender's Hp fell counts. Equal or higher Hp leaves any open
            // record unchanged.
            if (pDefender.Hp >= pDefender.OldHp)
            {
                return;
            }

            if (pAttacker.CurAtkHistory == null)
            {
                ActionState atkAs = pAttacker.getActionState(pAttacker.State);

                // BeforeHp keeps the Hp from before the first hit, so damage is cumulative. For
                // example, Hp going from 10000 to 9500 gives 500, and then to 9000 gives 1000,
                // while hit follows Combo (1, then 2).
                pDefender.BeforeHp = pDefender.OldHp;
                pAttacker.CurAtkHistory = new AttackHistory(pDefender.EnemyPlayerNum, atkAs != null ? atkAs.name : "",
                    pAttacker.hasseiTimer, pAttacker.reverse, pAttacker.atenage, pAttacker.sukashi, pAttacker.panasi, pDefender.reflectHanKuarai);
            }

            pDefender.Damage = pDefender.BeforeHp - pDefender.Hp;
            pAttacker.CurAtkHistory.hit = pDefender.Combo;
            pAttacker.CurAtkHistory.damage = pDefender.Damage;
        }
    }
}
