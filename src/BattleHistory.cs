/*
 * Groups one battle's attack records into two lists, indexed by the attacker's player number.
 */
using System.Collections.Generic;

namespace Vanguard
{
    public class BattleHistory
    {
        public List<AttackHistory>[] attackHistoryList = { new List<AttackHistory>(), new List<AttackHistory>() };
    }
}
