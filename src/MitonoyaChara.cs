/*
 * Builds an action table for CHARACTER.SAKICHAN from the FileManager.CHARA.SAKI data file and has
 * getActionState search it before the shared table. The other overrides just call the base.
 */
using System;
using System.Collections.Generic;
using Vanguard;

namespace Vanguard
{
    public class MitonoyaChara : AbstractChara
    {
        /// <summary>
        /// Static to this class and filled once by the static constructor.
        /// </summary>
        public static Dictionary<int, ActionState> SUB_MAP = new Dictionary<int, ActionState>();

        public MitonoyaChara()
        {
            this.Character = CHARACTER.SAKICHAN;
            // Prints the character name when the object is constructed.
            Form1.addMessage("御殿谷サキ");
            Form1.updateMessage();

     
        }

        static MitonoyaChara()
        {
            List<String> actList = FileManager.loadActionData(FileManager.CHARA.SAKI);


            loadActionState(actList, SUB_MAP);
        }

        public override void refreshData(int pPlayer)
        {
           
            base.refreshData(pPlayer);
           

        }



        public override void resetData()
        {
            base.resetData();
           
        }

        /// <summary>
        /// A key present in both tables resolves to this class's row, and a key missing from both
        /// returns null.
        /// </summary>
        public override ActionState getActionState(int pKey)
        {
            ActionState val;
            SUB_MAP.TryGetValue(pKey, out val);

            if (val != null)
            {
                return val;
            }

            return base.getActionState(pKey);

        }

      

        public override bool IsSukasiTyakuti(bool pYarare, bool pGuard, bool pOldIsAir)
        {
            return base.IsSukasiTyakuti(pYarare, pGuard, pOldIsAir);
        }
    }
}
