/*
 * Holds one action-table row: its kind, name, risk and auto flags, and guard point. The static
 * constructor fills two lookup tables that turn the text columns of the data files into
 * ACTION_STATE and GUARD_POINT values for AbstractChara.loadActionState.
 */
using System;
using System.Collections.Generic;

namespace Vanguard
{
    public class ActionState
    {
        /// <summary>
        /// Keys are the exact upper-case enum names; lookups are case-sensitive, and a miss leaves
        /// the caller with MOVE.
        /// </summary>
        public static Dictionary<String, ACTION_STATE> ACTION_STATE_MAP = new Dictionary<String, ACTION_STATE>();



        public enum ACTION_STATE
        {
            MOVE, REFLECT, ATTACK, GUARD, YARARE, SYSTEM, CBREAK, TOBIDOUGU, THROW, THROW_EXIT, JUMP, RISK, SUB_ATTACK, OKIAGARI, REFLECT_SUCCESS, THROW_MISS, SUB_THROW

        }

        /// <summary>
        /// Keyed by the Japanese guard labels used in the data files; a miss gives GEDAN.
        /// </summary>
        public static Dictionary<String, GUARD_POINT> GUARD_POINT_MAP = new Dictionary<String, GUARD_POINT>();



        /// <summary>
        /// Only the parameterless constructor relies on this default; the other constructor always
        /// overwrites it.
        /// </summary>
        public GUARD_POINT guardPoint = GUARD_POINT.SONOTA;


        public enum GUARD_POINT
        {
            GEDAN, TYUUDAN, JOUDAN, SONOTA, TOBI

        }

        static ActionState()
        {
            ACTION_STATE_MAP.Add("ATTACK", ACTION_STATE.ATTACK);
            ACTION_STATE_MAP.Add("CBREAK", ACTION_STATE.CBREAK);
            ACTION_STATE_MAP.Add("GUARD", ACTION_STATE.GUARD);
            ACTION_STATE_MAP.Add("MOVE", ACTION_STATE.MOVE);
            ACTION_STATE_MAP.Add("REFLECT", ACTION_STATE.REFLECT);
            ACTION_STATE_MAP.Add("SYSTEM", ACTION_STATE.SYSTEM);
            ACTION_STATE_MAP.Add("THROW", ACTION_STATE.THROW);
            ACTION_STATE_MAP.Add("THROW_EXIT", ACTION_STATE.THROW_EXIT);
            ACTION_STATE_MAP.Add("TOBIDOUGU", ACTION_STATE.TOBIDOUGU);
            ACTION_STATE_MAP.Add("YARARE", ACTION_STATE.YARARE);
            ACTION_STATE_MAP.Add("JUMP", ACTION_STATE.JUMP);
            ACTION_STATE_MAP.Add("RISK", ACTION_STATE.RISK);
            ACTION_STATE_MAP.Add("SUB_ATTACK", ACTION_STATE.SUB_ATTACK);
            ACTION_STATE_MAP.Add("OKIAGARI", ACTION_STATE.OKIAGARI);
            ACTION_STATE_MAP.Add("REFLECT_SUCCESS", ACTION_STATE.REFLECT_SUCCESS);
            ACTION_STATE_MAP.Add("THROW_MISS", ACTION_STATE.THROW_MISS);
            ACTION_STATE_MAP.Add("SUB_THROW", ACTION_STATE.SUB_THROW);


            GUARD_POINT_MAP.Add("上段", GUARD_POINT.JOUDAN);
            GUARD_POINT_MAP.Add("中段", GUARD_POINT.TYUUDAN);
            GUARD_POINT_MAP.Add("下段", GUARD_POINT.GEDAN);
            GUARD_POINT_MAP.Add("その他", GUARD_POINT.SONOTA);
            GUARD_POINT_MAP.Add("飛び", GUARD_POINT.TOBI);

        }

        public string name;
        public ACTION_STATE state;
        public bool isRisk;
        public bool isAuto;

        public ActionState(ACTION_STATE pActionState, string pName, bool pIsRisk, bool pIsAuto, GUARD_POINT pGuardPoint)
        {
            this.name = pName;
            this.isRisk = pIsRisk;
            this.isAuto = pIsAuto;
            this.state = pActionState;
            this.guardPoint = pGuardPoint;
        }

        /// <summary>
        /// Leaves name null, the kind at MOVE and both flags false.
        /// </summary>
        public ActionState()
        {
        }

        /// <summary>
        /// Shows the name and both flags; the kind and guard point are left out.
        /// </summary>
        public override String ToString()
        {
            return name + "/リスク" + isRisk + "/自動発生" + isAuto;
        }

    }

}
