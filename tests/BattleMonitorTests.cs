/*
 * Runs BattleMonitor end to end against the stubs/vanpri process. Before each poll the tests send
 * it one frame of twenty field values over standard input, then check the form's text box and the
 * stored battle history. Each test gets a fresh form and an empty playerList and starts the
 * process on its first frame. Dispose kills the process and resets the static slider value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

// Only one game stand-in may run at a time: it is found by its name.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vanguard.Tests
{
    // Drives BattleMonitor.monitor() as Form1's timer does, against the game stand-in stubs/vanpri,
    // one frame held 0 ms a tick, and reads the log as the window shows it.
    public class BattleMonitorTests : IDisposable
    {
        /// <summary>
        /// Character ids and state values written into frames. YUI is absent from BattleMonitor's
        /// class map, so it drives the unsupported path.
        /// </summary>
        const int YUI = 0, KAEDE = 6, ERI = 8;
        const int MOVE = 0x1, GUARD = 0x20, YARARE = 0x30, ATTACK_5A = 0x40, ATTACK_2B = 0x41;
        const int RISK = 0x50, THROW = 0x60, SUB_THROW = 0x61, KATI = 0x81;

        private readonly Form1 form = new Form1();
        private Process game;

        public BattleMonitorTests()
        {
            // xUnit builds a new instance per test, so clearing the static players here makes each
            // test's first supported tick start a new battle.
            BattleMonitor.playerList = new AbstractChara[2];
        }

        public void Dispose()
        {
            if (game != null)
            {
                game.Kill();
                game.WaitForExit();
            }
            form.Dispose();
            // _trackValue is static and the slider test changes it, so it goes back to the
            // designer's 16 for the next test.
            Form1._trackValue = 16;
        }

        private void frame(string pValues)
        {
            // The process starts lazily, so a test that polls before its first frame finds no
            // game.
            if (game == null)
            {
                game = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/vanpri"))
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                });
            }
            // Each line is "0 " followed by the values. Waiting for "ok" keeps the poll after the
            // frame has been sent.
            game.StandardInput.WriteLine("0 " + pValues);
            game.StandardInput.Flush();
            Assert.Equal("ok", game.StandardOutput.ReadLine());
        }

        private void tick(int pState1, int pState2, int pHp2 = 10000, int pCombo2 = 0, int pChara1 = ERI)
        {
            // Twenty values, ten per player in MemoryManager's offset order: character, hp, state,
            // combo, gauge stock, x, y, support x, support state, hit.
            frame(pChara1 + " 10000 " + pState1 + " 0 0 300 920 0 0 0 " + KAEDE + " " + pHp2 + " " + pState2 + " " + pCombo2 + " 0 900 920 0 0 0");
            BattleMonitor.monitor();
            Form1.updateMessage();
        }

        private string log()
        {
            return form.Controls.OfType<TextBox>().Single().Text;
        }

        [Fact]
        public void WaitsForTheGameThenShowsTheNames()
        {
            BattleMonitor.monitor();
            BattleMonitor.monitor();
            Form1.updateMessage();
            Assert.Single(Regex.Matches(log(), "ヴァンガードプリンセスが見つかりません。"));

            tick(MOVE, MOVE);
            Assert.Contains("羽澄えり vs 氷桜かえで" + Environment.NewLine, log());
        }

        [Fact]
        public void ReadsBackEachValueOfTheFrame()
        {
            // Player 1 gets 1 to 10, and player 2 gets 9, then 12 to 19, then 0. Each field reads
            // back as its own value, and the last field gives true for 10 and false for 0.
            frame("1 2 3 4 5 6 7 8 9 10 9 12 13 14 15 16 17 18 19 0");

            Assert.True(MemoryManager.openProcess());
            Assert.Equal(new object[] { AbstractChara.CHARACTER.HARUKA, 2, 3, 4, 5, 6, 7, 8, 9, true },
                new object[] { MemoryManager.getCharacter(0), MemoryManager.getCharacterHp(0), MemoryManager.getCharacterState(0),
                    MemoryManager.getCharacterCombo(0), MemoryManager.getCharacterGaugeStock(0), MemoryManager.getCharacterX(0),
                    MemoryManager.getCharacterY(0), MemoryManager.getSupportX(0), MemoryManager.getSupportState(0), MemoryManager.isHitExist(0) });
            Assert.Equal(new object[] { AbstractChara.CHARACTER.AYANE, 12, 13, 14, 15, 16, 17, 18, 19, false },
                new object[] { MemoryManager.getCharacter(1), MemoryManager.getCharacterHp(1), MemoryManager.getCharacterState(1),
                    MemoryManager.getCharacterCombo(1), MemoryManager.getCharacterGaugeStock(1), MemoryManager.getCharacterX(1),
                    MemoryManager.getCharacterY(1), MemoryManager.getSupportX(1), MemoryManager.getSupportState(1), MemoryManager.isHitExist(1) });
        }

        [Fact]
        public void RiskShowsItsLengthInTheSlidersMs()
        {
            // Setting the value fires ValueChanged, which updates the label, _trackValue and the
            // timer interval.
            form.Controls.OfType<TrackBar>().Single().Value = 32;
            Assert.Equal("32ms", form.Controls.OfType<Label>().Single().Text);

            tick(MOVE, MOVE);
            // Two ticks in RISK at 32 ms a tick are expected to log 64ms for 1P.
            tick(RISK, MOVE);
            tick(RISK, MOVE);
            tick(MOVE, MOVE);
            Assert.Contains("隙 1P = 64ms", log());
        }

        [Fact]
        public void GuardShowsTheDefendersAdvantage()
        {
            tick(ATTACK_5A, MOVE);
            tick(ATTACK_5A, GUARD);
            tick(ATTACK_5A, MOVE);
            tick(MOVE, MOVE);
            Assert.Contains("2Pが16ms有利です。", log());
        }

        [Fact]
        public void ComboIsWrittenAndStoredWhenTheDefenderRecovers()
        {
            tick(GUARD, ATTACK_5A);
            tick(MOVE, MOVE);
            tick(ATTACK_2B, MOVE);
            // Hp going from 10000 to 9500 and then 9000, with combo 1 and then 2, gives 2 hits and
            // 1000 damage, yet nothing is logged while 2P stays in YARARE.
            tick(ATTACK_2B, YARARE, 9500, 1);
            tick(ATTACK_2B, YARARE, 9000, 2);
            Assert.DoesNotContain("2hit", log());

            tick(MOVE, MOVE, 9000);
            Assert.Contains("1P 2B 発生16ms 2hit 1000ダメージ リバサ" + Environment.NewLine, log());
            Assert.Equal("1P 2B 発生16ms 2hit 1000ダメージ リバサ", BattleMonitor.CurBattleHistory.attackHistoryList[0].Single().ToString());
        }

        [Fact]
        public void VictoryShowsBothCounts()
        {
            tick(MOVE, MOVE);
            tick(SUB_THROW, MOVE);
            tick(THROW, YARARE);
            // Entering KATI makes monitor print both players' count data.
            tick(KATI, MOVE);
            Assert.Contains("1P リフ成功率=0/-1 投げ命中率=1/1", log());
            Assert.Contains("2P リフ成功率=0/-1 投げ命中率=0/0", log());
        }

        [Fact]
        public void UnsupportedCharacterIsSaidOnceUntilTheCharactersChange()
        {
            tick(MOVE, MOVE, 10000, 0, YUI);
            tick(MOVE, MOVE, 10000, 0, YUI);
            Assert.Single(Regex.Matches(log(), "未対応のキャラクターです。"));

            tick(MOVE, MOVE);
            Assert.Contains("羽澄えり vs 氷桜かえで", log());
        }

        [Fact]
        public void CharactersOwnEntryWinsOverAbstract()
        {
            AbstractChara eri = new EriChara();

            Assert.Equal("えり5C", eri.getActionState(0x42).name);
            Assert.Equal("5C", AbstractChara.ACTION_STATE_MAP[0x42].name);
            Assert.Equal(ActionState.ACTION_STATE.MOVE, eri.getActionState(MOVE).state);
            Assert.Equal(KATI, AbstractChara.KATI_STATE);
            Assert.Equal("勝利", eri.getActionState(AbstractChara.KATI_STATE).name);
        }
    }
}
