/*
 * Tracks one fighter across repeated polls. refreshData reads HP, state, combo, gauge and
 * positions through MemoryManager and keeps the previous values. It looks up the numeric state in
 * the action table and updates flags, timers, counters and message output from it. The static
 * constructor loads the shared table once from the abstract data file, and subclasses add their
 * own table, which the virtual getActionState checks first. Each instance reaches its opponent
 * through getEnemy, and several steps write the opponent's fields (hankakuTeikyou, hankakuTimer,
 * atenageTimer, reflectHanKuarai, throwHitCnt), so both players' objects share state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace Vanguard
{
    public abstract class AbstractChara
    {
        /// <summary>
        /// isGamenhasi is true when PosX is below GAMENHAZIL or above GAMENHAZIR, so both bounds
        /// are exclusive and 114 and 1166 themselves count as inside.
        /// </summary>
        public const int GAMENHAZIL = 114;
        public const int GAMENHAZIR = 1166;
        /// <summary>
        /// isAir compares PosY against this value, and a smaller Y counts as air, so Y grows
        /// downward.
        /// </summary>
        public const int TIJOU_Y = 920;
        public const int TEIKU_Y = 800;


        /// <summary>
        /// The static constructor sets this to the key of the first loaded action row named 勝利; it
        /// stays 0 if no such row exists.
        /// </summary>
        public static readonly int KATI_STATE;
        /// <summary>
        /// The pattern is unanchored, so it succeeds on any support state name that contains a
        /// digit followed by D, such as 5D or 2D, and fails on names without that pair.
        /// </summary>
        public static readonly Regex SUPPORT_ATK_STATE_REGEX = new Regex("[0-9]{1}D{1}");

        /// <summary>
        /// Grows by the per-call step while the state is RISK; it is printed and cleared on the
        /// first poll after leaving RISK.
        /// </summary>
        public int riskTimer = 0;
        public int yuuriTimer;
        /// <summary>
        /// Grows while this character is not guarding and the opponent's hankakuTeikyou flag is up;
        /// it is printed and cleared once that flag drops.
        /// </summary>
        public int hankakuTimer;
        /// <summary>
        /// Set to minus one step whenever a new action begins and raised by one step in setTimers,
        /// so it reads 0 on the poll that reset it; with a step of 16 it reads -16, then 0, then
        /// 16.
        /// </summary>
        public int hasseiTimer;
        public int oldCombo;
        /// <summary>
        /// setTimers sets this countdown to 150; while it is positive, entering an attack or throw
        /// sets reverse.
        /// </summary>
        public int reverseTimer = 0;
        public bool reverse;
        public bool atenage = false;
        public bool hankakuTeikyou;
        /// <summary>
        /// The opponent's setTimers sets this to 250 when the opponent stops guarding; while it is
        /// positive, entering THROW sets atenage.
        /// </summary>
        public int atenageTimer = 0;
        public bool panasi;
        public bool reflectHanKuarai;
        public bool sukashi = false;
        /// <summary>
        /// Set to 250 when a jump begins; IsSukasiTyakuti rejects a landing until it has run out.
        /// </summary>
        public int jumpAfterTimer = 0;
        /// <summary>
        /// Set to 150 on a landing that IsSukasiTyakuti accepts; while it is positive, entering
        /// THROW sets sukashi.
        /// </summary>
        public int sukashiTimer = 0;

        /// <summary>
        /// Pending history entry; the opponent's outputCurAtkHistory prints it, appends it under
        /// the opponent's enemyPlayerNum and sets it back to null.
        /// </summary>
        public AttackHistory CurAtkHistory = null;

        public int BeforeHp;


        public int Damage
        {
            get { return damage; }
            set { this.damage = value; }
        }

        private int damage;





        public int Combo
        {
            get { return combo; }
            set { this.combo = value; }
        }
        private int combo;




        public CHARACTER Character
        {
            get { return character; }
            set { this.character = value; }
        }

        private CHARACTER character;




        public SUPPORTER Supporter
        {
            get { return supporter; }
            set { this.supporter = value; }
        }

        private SUPPORTER supporter;

        public int Hp
        {
            get { return hp; }
            set { this.hp = value; }
        }
        private int hp;


        public int OldHp
        {
            get { return oldhp; }
            set { this.oldhp = value; }
        }
        private int oldhp;



        public int PosY
        {
            get { return posY; }
            set { this.posY = value; }
        }
        private int posY;


        public int PosX
        {
            get { return posX; }
            set { this.posX = value; }
        }
        private int posX;


        public int State
        {
            get { return state; }
            set { this.state = value; }
        }
        private int state;


        public int OldState
        {
            get { return oldState; }
            set { this.oldState = value; }
        }
        private int oldState;


        public Boolean IsDown
        {
            get { return isDown; }
            set { this.isDown = value; }
        }
        private Boolean isDown;


        public Boolean IsJump
        {
            get { return isJump; }
            set { this.isJump = value; }
        }
        private Boolean isJump;


        public Boolean IsGuard
        {
            get { return isGuard; }
            set { this.isGuard = value; }
        }
        private Boolean isGuard;

        public int SupportState
        {
            get { return supportState; }
            set { this.supportState = value; }
        }
        private int supportState;


        public int SupportPosX
        {
            get { return supportPosX; }
            set { this.supportPosX = value; }
        }
        private int supportPosX;


        public int GaugeStock
        {
            get { return gaugeStock; }
            set { this.gaugeStock = value; }
        }
        private int gaugeStock;


        public int GaugeBar
        {
            get { return gaugeBar; }
            set { this.gaugeBar = value; }
        }
        private int gaugeBar;



        public Boolean IsYarare
        {
            get { return isYarare; }
            set { this.isYarare = value; }
        }
        private Boolean isYarare;


        public Boolean IsNotUseAirAtk
        {
            get { return isNotUseAirAtk; }
            set { this.isNotUseAirAtk = value; }
        }
        private Boolean isNotUseAirAtk;



        public Boolean isGamenhasi()
        {

            return posX < GAMENHAZIL || posX > GAMENHAZIR;
        }

        public Boolean isAir()
        {
            return posY < TIJOU_Y;
        }

        public int EnemyPlayerNum
        {
            get { return enemyPlayerNum; }
            set { this.enemyPlayerNum = value; }
        }
        private int enemyPlayerNum;

        public enum CHARACTER
        {
            YUI, HARUKA, LILITH, LUNA, KURUMI, SAKICHAN, KAEDE, KETU, ERI, AYANE
        }

        public enum SUPPORTER
        {
            ECO, SIERA, JULIET, KANAE, HIRDA
        }



        /// <summary>
        /// Shared table keyed by state number and filled from the abstract data file; subclasses
        /// consult their own table before this one.
        /// </summary>
        public static Dictionary<int, ActionState> ACTION_STATE_MAP = new Dictionary<int, ActionState>();


        

        /// <summary>
        /// All static field initializers run before this body, including SUPPORT_STATE_MAP declared
        /// further down, so these Add calls find a live dictionary. A repeated key here would
        /// throw.
        /// </summary>
        static AbstractChara()
        {
            SUPPORT_STATE_MAP.Add(0x5C, "勝ち");


            SUPPORT_STATE_MAP.Add(0x65, "5D");
            SUPPORT_STATE_MAP.Add(0x66, "プロクシ");
            SUPPORT_STATE_MAP.Add(0x67, "プロクシ成立");

            SUPPORT_STATE_MAP.Add(0x6E, "6D");

            SUPPORT_STATE_MAP.Add(0x82, "3D");

            SUPPORT_STATE_MAP.Add(0x96, "2D");

            List<String> actList = FileManager.loadActionData(FileManager.CHARA.ABSTRACT);

            loadActionState(actList, ACTION_STATE_MAP);

            // Takes the first row named 勝利; if there is none, warnings are printed instead and
            // KATI_STATE keeps 0.
            bool existKati = false;
            foreach (KeyValuePair<int, ActionState> pair in ACTION_STATE_MAP)
            {
                if ("勝利".Equals(pair.Value.name))
                {
                    KATI_STATE = pair.Key;
                    existKati = true;
                    break;
                }
            }

            if (!existKati)
            {
                Form1.addMessageLine("abstract.txtを編集して「勝利」ステートを名前変えるとだめになります。");
                Form1.addMessageLine("なにそれ。");
                Form1.updateMessage();
            }
        }

        /// <summary>
        /// Parses tab-separated rows into pMap. A row must have exactly six columns: hex key, name,
        /// 自動 for auto, kind text, リスクあり for risk, and guard point text. Rows with any other column
        /// count are skipped.
        /// </summary>
        public static void loadActionState(List<String> pList, Dictionary<int, ActionState> pMap)
        {
            ActionState.ACTION_STATE actionState;
            int key;
            bool isAuto;
            bool isRisk;
            ActionState.GUARD_POINT guardPoint;

            foreach (String str in pList)
            {
                String[] columns = str.Split('\t');


                if (columns.Length == 6)
                {

                    // A kind text missing from ActionState.ACTION_STATE_MAP leaves actionState at
                    // its default, MOVE, because TryGetValue outputs the default on a miss.
                    ActionState.ACTION_STATE_MAP.TryGetValue(columns[3], out actionState);
                    // The key column is parsed as hexadecimal, so "6E" gives 110; text that is not
                    // hex throws FormatException out of the method.
                    key = Convert.ToInt32(columns[0], 16);

                    isAuto = "自動" == (columns[2]);
                    isRisk = "リスクあり" == (columns[4]);

                    // Likewise, an unknown guard text yields GEDAN, the first GUARD_POINT value.
                    ActionState.GUARD_POINT_MAP.TryGetValue(columns[5], out guardPoint);


                    // When keys repeat, the first row wins and later rows are ignored.
                    if (!pMap.ContainsKey(key))
                    {
                        pMap.Add(key, new ActionState(actionState, columns[1], isRisk, isAuto, guardPoint));
                    }
                }
            }
        }


        /// <summary>
        /// Support state names keyed by support state number; getSupportState returns null for keys
        /// not listed.
        /// </summary>
        public static Dictionary<int, string> SUPPORT_STATE_MAP = new Dictionary<int, string>();

        /// <summary>
        /// Returns null for keys with no row; subclasses override this to check their own table
        /// first.
        /// </summary>
        public virtual ActionState getActionState(int pKey)
        {
            ActionState val;
            ACTION_STATE_MAP.TryGetValue(pKey, out val);

            return val;
        }

        public static String getSupportState(int pKey)
        {
            string str;
            SUPPORT_STATE_MAP.TryGetValue(pKey, out str);
            return str;
        }

        /// <summary>
        /// A null name gives false. For example, 0x6E maps to 6D and gives true, while 0x66 maps to
        /// a name with no digit-D pair and gives false.
        /// </summary>
        public static bool isSupportAtkState(int pKey)
        {
            return getSupportState(pKey) != null && SUPPORT_ATK_STATE_REGEX.Match(getSupportState(pKey)).Success; 
        }


     


        /// <summary>
        /// Per-character counters updated by countAction; the opponent's countAction also
        /// decrements throwHitCnt here.
        /// </summary>
        public CountData myCountData = new CountData();


        /// <summary>
        /// Call once per poll for each player. Combo, state and HP are copied to their old fields
        /// before the new values are read, so transitions can be detected below.
        /// </summary>
        public virtual void refreshData(int pPlayer)
        {



            // Taken before PosY is refreshed, so it reflects the previous poll; setTimers uses it
            // to detect landing.
            Boolean oldIsAir = isAir();

            oldCombo = Combo;
            this.OldState = State;
            this.OldHp = Hp;


            this.Hp = MemoryManager.getCharacterHp(pPlayer);
            this.State = MemoryManager.getCharacterState(pPlayer);
            this.Combo = MemoryManager.getCharacterCombo(pPlayer);
            this.GaugeStock = MemoryManager.getCharacterGaugeStock(pPlayer);

            this.PosX = MemoryManager.getCharacterX(pPlayer);
            this.PosY = MemoryManager.getCharacterY(pPlayer);

            
            this.SupportPosX = MemoryManager.getSupportX(pPlayer);
            this.SupportState = MemoryManager.getSupportState(pPlayer);


            MemoryManager.isHitExist(enemyPlayerNum);



            // Either value may be null for a state number found in neither table; every use below
            // checks for that.
            ActionState curAs = getActionState(State);
            ActionState oldAs = getActionState(OldState);

            // Calls the opponent's own getActionState, so the opponent's character table applies.
            ActionState enemyAs = getEnemy().getActionState(getEnemy().State);

            // Snapshots taken before the switch changes these flags; setTimers compares them with
            // the new values to detect leaving hit or guard.
            Boolean oldIsYarare = this.isYarare;
            Boolean oldIsGuard = this.isGuard;

            if (curAs != null)
            {
                // Each case sets flags for the new action kind; kinds without a case, such as
                // SYSTEM, leave the flags unchanged.
                switch (curAs.state)
                {

                    case ActionState.ACTION_STATE.JUMP:
                        this.IsJump = true;
                        isGuard = false;
                        IsYarare = false;

                        reverse = false;
                        atenage = false;
                        panasi = false;
                        hankakuTeikyou = false;
                        reflectHanKuarai = false;
                        hasseiTimer = -(Form1._trackValue);


                        // Only a transition into JUMP arms IsNotUseAirAtk and the 250 countdown;
                        // staying in JUMP leaves them alone.
                        if (oldAs != null && !ActionState.ACTION_STATE.JUMP.Equals(oldAs.state))
                        {
                            this.IsNotUseAirAtk = true;
                            jumpAfterTimer = 250;
                        }
                        break;

                    case ActionState.ACTION_STATE.GUARD:

                        isGuard = true;
                        IsYarare = false;

                        reverse = false;
                        atenage = false;
                        panasi = false;
                        sukashi = false;
                        hankakuTeikyou = false;
                        reflectHanKuarai = false;
                        hasseiTimer = -(Form1._trackValue);



                        // Raises the opponent's flag; this character's hankakuTimer starts
                        // counting on later polls, once it is no longer guarding.
                        getEnemy().hankakuTeikyou = true;


                        break;

                    case ActionState.ACTION_STATE.OKIAGARI:
                        resetOtherActionFlag();
                        break;


                    case ActionState.ACTION_STATE.YARARE:
                    case ActionState.ACTION_STATE.CBREAK:
                        isGuard = false;
                        IsYarare = true;

                        reverse = false;
                        atenage = false;
                        sukashi = false;
                        panasi = false;
                        hankakuTeikyou = false;



                        getEnemy().hankakuTimer = 0;
                        hasseiTimer = -(Form1._trackValue);
                        break;




                    case ActionState.ACTION_STATE.ATTACK:
                    case ActionState.ACTION_STATE.TOBIDOUGU:
                    case ActionState.ACTION_STATE.SUB_ATTACK:
                    case ActionState.ACTION_STATE.SUB_THROW:
                        // hasseiTimer restarts when the attack kind changes or the old state is
                        // unknown; a move into SUB_ATTACK or SUB_THROW keeps the running count.
                        if (oldAs != null)
                        {

                            if (!curAs.state.Equals(oldAs.state)
                                && !ActionState.ACTION_STATE.SUB_ATTACK.Equals(curAs.state) && !ActionState.ACTION_STATE.SUB_THROW.Equals(curAs.state)
                                )
                            {
                                hasseiTimer = -(Form1._trackValue);
                            }
                        }
                        else
                        {
                            hasseiTimer = -(Form1._trackValue);
                        }


                        // During a jump, an attack made while the opponent is in YARARE, in GUARD
                        // or in an unknown state clears IsNotUseAirAtk, so IsSukasiTyakuti will
                        // not accept that landing.
                        if (IsJump)
                        {
                            if (enemyAs == null)
                            {
                                this.IsNotUseAirAtk = false;
                            }
                            else
                            {
                                switch (enemyAs.state)
                                {
                                    case ActionState.ACTION_STATE.YARARE:
                                    case ActionState.ACTION_STATE.GUARD:
                                        this.IsNotUseAirAtk = false;
                                        break;
                                }
                            }
                        }


                        this.isGuard = false;
                        this.isYarare = false;

                        atenage = false;

                        if (reverseTimer > 0)
                        {
                            this.reverse = true;
                        }
                        
                        // panasi is decided only on the first poll of an attack and then kept for
                        // the rest of it.
                        if(isStartAttack())
                        {
                            panasi = isPanasi();
                        }


                        

                        break;

                    case ActionState.ACTION_STATE.THROW:
                        this.isGuard = false;
                        this.isYarare = false;

                        panasi = false;

                        reflectHanKuarai = false;

                        if (atenageTimer > 0)
                        {
                            this.atenage = true;
                        }

                        if (reverseTimer > 0)
                        {
                            this.reverse = true;
                        }

                        if (sukashiTimer > 0)
                        {
                            this.sukashi = true;
                        }


                        break;
                    case ActionState.ACTION_STATE.MOVE:
                    case ActionState.ACTION_STATE.REFLECT:
                    case ActionState.ACTION_STATE.THROW_EXIT:
                    case ActionState.ACTION_STATE.THROW_MISS:
                        resetOtherActionFlag();
                        break;

                    case ActionState.ACTION_STATE.RISK:
                        riskTimer += Form1._trackValue;
                        resetOtherActionFlag();

                        break;

                    case ActionState.ACTION_STATE.REFLECT_SUCCESS:
                        resetOtherActionFlag();
                        getEnemy().reflectHanKuarai = true;

                        break;
                }




                // A state whose row lacks 自動 clears IsYarare here, overriding what the case set.
                if (!curAs.isAuto)
                {
                    IsYarare = false;
                }
            }



            // Fires once, on the first poll after leaving RISK, and prints the accumulated time.
            if (curAs != null && !ActionState.ACTION_STATE.RISK.Equals(curAs.state) 
                && oldAs != null && ActionState.ACTION_STATE.RISK.Equals(oldAs.state))
            {
                Form1.addMessageLine("隙 " +  (pPlayer + 1) + "P = " + riskTimer + "ms");

            
                riskTimer = 0;
            }


            // The opponent's flag goes up when this character guards. When the flag drops and a
            // count exists, the count is printed as this player's lead and cleared.
            if (!this.isGuard && getEnemy().hankakuTeikyou)
            {
                hankakuTimer += Form1._trackValue;
            }
            else if (!getEnemy().hankakuTeikyou && hankakuTimer > 0)
            {
                Form1.addMessageLine(pPlayer + 1 +  "Pが" + hankakuTimer + "ms有利です。");
                hankakuTimer = 0;
            }


            // Runs regardless of the switch and takes the raw action states, nulls included.
            countAction(curAs, oldAs);


            // A positive combo counter forces IsYarare on, except in an OKIAGARI state.
            if (Combo > 0 && !isOkiagari())
            {
                IsYarare = true;
            }

            if (!isAir())
            {
                IsJump = false;
            }



            // The opponent's pending entry is flushed when this character is not being hit or is
            // in OKIAGARI, but not while the opponent is in a THROW state.
            if (!IsYarare || isOkiagari())
            {
                if (!getEnemy().isThrow())
                {
                        outputCurAtkHistory();
                }
            }

            // On the first poll in KATI_STATE, the pending entries of both players are flushed.
            if (KATI_STATE.Equals(State))
            {
                if (!KATI_STATE.Equals(OldState))
                {
                    outputCurAtkHistory();
                    getEnemy().outputCurAtkHistory();
                }
            }


            // Runs last so the timers see the flags decided above and the snapshots taken at the
            // start.
            setTimers(oldIsYarare, oldIsGuard, oldIsAir);


        }

        /// <summary>
        /// Clears every action flag and restarts hasseiTimer; used for kinds that end whatever
        /// action came before.
        /// </summary>
        private void resetOtherActionFlag()
        {
            isGuard = false;
            isYarare = false;
            reverse = false;
            atenage = false;
            panasi = false;
            sukashi = false;
            hankakuTeikyou = false;
            reflectHanKuarai = false;
            hasseiTimer = -(Form1._trackValue);
        }

        /// <summary>
        /// Counts transitions: a counter moves only on the poll where the kind changes, not while a
        /// kind persists. A null action state counts as YARARE on either side, so a move from an
        /// unknown state to REFLECT_SUCCESS counts as a success.
        /// </summary>
        private void countAction(ActionState aAs, ActionState aOldAs)
        {
            ActionState.ACTION_STATE curAs = (aAs != null) ? aAs.state : ActionState.ACTION_STATE.YARARE;
            ActionState.ACTION_STATE oldAs = (aOldAs != null) ? aOldAs.state : ActionState.ACTION_STATE.YARARE;



            if (ActionState.ACTION_STATE.REFLECT_SUCCESS.Equals(curAs) && !ActionState.ACTION_STATE.REFLECT_SUCCESS.Equals(oldAs))
            {
                myCountData.reflectSuccessCnt++;
            }

            // A miss is counted when REFLECT is left for anything other than REFLECT_SUCCESS.
            if (!ActionState.ACTION_STATE.REFLECT_SUCCESS.Equals(curAs) && !ActionState.ACTION_STATE.REFLECT.Equals(curAs)
                    && ActionState.ACTION_STATE.REFLECT.Equals(oldAs)
                )
            {
                myCountData.reflectMissCnt++;
            }

            if (ActionState.ACTION_STATE.THROW_MISS.Equals(curAs) && !ActionState.ACTION_STATE.THROW_MISS.Equals(oldAs))
            {
                myCountData.throwMissCnt++;
            }

            if (ActionState.ACTION_STATE.SUB_THROW.Equals(curAs) && !ActionState.ACTION_STATE.SUB_THROW.Equals(oldAs))
            {
                myCountData.throwCnt++;
            }

            if (ActionState.ACTION_STATE.THROW_EXIT.Equals(curAs) && !ActionState.ACTION_STATE.THROW_EXIT.Equals(oldAs))
            {
                myCountData.throwExitCnt++;
                // Takes one back from the opponent's throwHitCnt, which grows when the opponent
                // enters THROW.
                getEnemy().myCountData.throwHitCnt--;
            }

            if (ActionState.ACTION_STATE.THROW.Equals(curAs) && !ActionState.ACTION_STATE.THROW.Equals(oldAs))
            {
                myCountData.throwHitCnt++;
            }

        }

        /// <summary>
        /// True only when the opponent is in MOVE or GUARD and this character's current row is
        /// flagged risky; an unknown state on either side gives false.
        /// </summary>
        public Boolean isPanasi()
        {
            ActionState enemyAs = getEnemy().getActionState(getEnemy().State);
            if (enemyAs != null)
            {
                switch (enemyAs.state)
                {
                    case ActionState.ACTION_STATE.MOVE:
                    case ActionState.ACTION_STATE.GUARD:
                        ActionState thisAs = getActionState(State);
                        if(thisAs != null && thisAs.isRisk)
                        {
                            return true;
                        }

                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// True only on the poll where the state becomes ATTACK from an unknown state or from
        /// anything other than ATTACK, SUB_ATTACK or SUB_THROW; SUB_ATTACK to ATTACK gives false.
        /// </summary>
        public Boolean isStartAttack()
        {
            ActionState curAs = getActionState(State);
            ActionState oldAs = getActionState(OldState);

            if(curAs != null && (oldAs == null 
                || (!ActionState.ACTION_STATE.SUB_ATTACK.Equals(oldAs.state)
                && !ActionState.ACTION_STATE.ATTACK.Equals(oldAs.state)
                && !ActionState.ACTION_STATE.SUB_THROW.Equals(oldAs.state))
                )
                && ActionState.ACTION_STATE.ATTACK.Equals(curAs.state))
            {
                return true;
            }

            return false;
        }

        public Boolean isOkiagari()
        {
            ActionState curAs = getActionState(State);

            return (curAs != null && ActionState.ACTION_STATE.OKIAGARI.Equals(curAs.state));
        }
        public Boolean isThrow()
        {
            ActionState curAs = getActionState(State);

            return (curAs != null && ActionState.ACTION_STATE.THROW.Equals(curAs.state));
        }




        /// <summary>
        /// Advances hasseiTimer and counts the other timers down by one step. A countdown moves
        /// only while positive, so it can end slightly negative and stay there: 10 minus a step of
        /// 16 leaves -6. New values are set after the countdown, so they start at full length on
        /// the next poll.
        /// </summary>
        public void setTimers(Boolean pYarare, Boolean pGuard, Boolean pOldIsAir)
        {

            hasseiTimer += Form1._trackValue;

            if(jumpAfterTimer > 0)
            {
                jumpAfterTimer -= Form1._trackValue;
            }


            if (reverseTimer > 0)
            {
                reverseTimer -= Form1._trackValue;
            }

            if (atenageTimer > 0)
            {
                atenageTimer -= Form1._trackValue;
            }

            if (sukashiTimer > 0)
            {
                sukashiTimer -= Form1._trackValue;
            }


            // Leaving hit or guard, judged against the snapshots from the start of refreshData,
            // starts the 150 countdown; leaving OKIAGARI below does the same.
            if ((pYarare && !this.IsYarare) || (pGuard && !this.IsGuard))
            {
                reverseTimer = 150;
            }

            ActionState curAs = getActionState(State);
            ActionState oldAs = getActionState(OldState);

            if(curAs != null && oldAs != null && !ActionState.ACTION_STATE.OKIAGARI.Equals(curAs.state) && ActionState.ACTION_STATE.OKIAGARI.Equals(oldAs.state))
            {
                reverseTimer = 150;
            }

            // Leaving guard starts the opponent's 250 atenage countdown.
            if (pGuard && !this.IsGuard)
            {
                getEnemy().atenageTimer = 250;
            }


            if (IsSukasiTyakuti(pYarare, pGuard, pOldIsAir))
            {
                this.IsNotUseAirAtk = false;
                sukashiTimer = 150;
            }
        }


        /// <summary>
        /// True on the poll that moves from air to ground while IsNotUseAirAtk is still set and
        /// jumpAfterTimer has run out. It is virtual, so a subclass can replace the rule.
        /// </summary>
        public virtual Boolean IsSukasiTyakuti(Boolean pYarare, Boolean pGuard, Boolean pOldIsAir)
        {
            return pOldIsAir && !isAir() && IsNotUseAirAtk && !(jumpAfterTimer > 0);
        }



        /// <summary>
        /// Prints the opponent's pending entry, appends it to the current battle history under
        /// enemyPlayerNum and nulls it, so a second call does nothing.
        /// </summary>
        public void outputCurAtkHistory()
        {
            if (getEnemy().CurAtkHistory != null)
            {
                Form1.addMessageLine(getEnemy().CurAtkHistory.ToString());
                BattleMonitor.CurBattleHistory.attackHistoryList[enemyPlayerNum].Add(getEnemy().CurAtkHistory);
                getEnemy().CurAtkHistory = null;
            }
        }

        /// <summary>
        /// Relies on enemyPlayerNum being a valid index into BattleMonitor.playerList.
        /// </summary>
        public AbstractChara getEnemy()
        {
            return BattleMonitor.playerList[this.enemyPlayerNum];
        }

        /// <summary>
        /// Flushes any pending opponent entry before the flags are cleared, so the entry is not
        /// lost. Hp, Combo, the timers and the counters keep their values.
        /// </summary>
        public virtual void resetData()
        {
            outputCurAtkHistory();
            this.IsDown = false;
            this.IsGuard = false;
            this.IsJump = false;
            this.IsNotUseAirAtk = false;

            this.IsYarare = false;
            this.State = 1;
            this.OldState = 1;
            this.OldHp = 0;
            this.Damage = 0;
            this.SupportState = 1;
        }
    }
}
