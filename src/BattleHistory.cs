using System.Collections.Generic;

namespace Vanguard
{
    public class BattleHistory
    {
        public List<AttackHisotry>[] attackHistoryList = { new List<AttackHisotry>(), new List<AttackHisotry>() };
    }
}
