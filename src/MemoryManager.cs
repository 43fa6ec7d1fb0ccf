/*
 * Reads both players' fields from the game's memory. openProcess finds a process named vanpri,
 * opens it with read access and caches it. Every getter then reads one 4-byte integer at a fixed
 * per-player base plus a field offset. openProcess must have returned true before the getters are
 * used, since they read through the cached handle.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Vanguard
{
    public static class MemoryManager
    {
        private const String PROCESS_NAME = "vanpri";
        private const int PROCESS_VM_READ = 0x0010;

        /// <summary>
        /// Player 2's block starts 0x100 bytes after player 1's, and each block holds ten 4-byte
        /// fields at the offsets below.
        /// </summary>
        private const int PLAYER1_ADDRESS = 0x00450000;
        private const int PLAYER2_ADDRESS = 0x00450100;

        private const int CHARACTER_OFFSET = 0x00;
        private const int HP_OFFSET = 0x04;
        private const int STATE_OFFSET = 0x08;
        private const int COMBO_OFFSET = 0x0C;
        private const int GAUGE_STOCK_OFFSET = 0x10;
        private const int X_OFFSET = 0x14;
        private const int Y_OFFSET = 0x18;
        private const int SUPPORT_X_OFFSET = 0x1C;
        private const int SUPPORT_STATE_OFFSET = 0x20;
        private const int HIT_OFFSET = 0x24;

        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll")]
        private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, int dwSize, out int lpNumberOfBytesRead);

        private static Process gameProcess = null;
        private static IntPtr processHandle = IntPtr.Zero;

        public static bool openProcess()
        {
            // A cached process that is still running is reused, so the lookup by name runs only
            // when none is attached or the attached one has exited.
            if (gameProcess != null && !gameProcess.HasExited)
            {
                return true;
            }

            Process[] processList = Process.GetProcessesByName(PROCESS_NAME);
            if (processList.Length == 0)
            {
                gameProcess = null;
                return false;
            }

            // When several processes match, the first one returned is used.
            gameProcess = processList[0];
            processHandle = OpenProcess(PROCESS_VM_READ, false, gameProcess.Id);
            return true;
        }

        private static int readInt(int pPlayer, int pOffset)
        {
            byte[] buffer = new byte[4];
            int readSize;
            // Any player number other than 0 reads player 2's block; for example, player 1 with
            // HP_OFFSET reads 0x00450104.
            int address = (pPlayer == 0 ? PLAYER1_ADDRESS : PLAYER2_ADDRESS) + pOffset;

            ReadProcessMemory(processHandle, new IntPtr(address), buffer, buffer.Length, out readSize);
            // BitConverter.ToInt32 reads the four bytes in the machine's byte order.
            return BitConverter.ToInt32(buffer, 0);
        }

        public static AbstractChara.CHARACTER getCharacter(int pPlayer)
        {
            // The raw integer is cast to the enum without a range check, and BattleMonitor screens
            // the result against its class map.
            return (AbstractChara.CHARACTER)readInt(pPlayer, CHARACTER_OFFSET);
        }

        public static int getCharacterHp(int pPlayer)
        {
            return readInt(pPlayer, HP_OFFSET);
        }

        public static int getCharacterState(int pPlayer)
        {
            return readInt(pPlayer, STATE_OFFSET);
        }

        public static int getCharacterCombo(int pPlayer)
        {
            return readInt(pPlayer, COMBO_OFFSET);
        }

        public static int getCharacterGaugeStock(int pPlayer)
        {
            return readInt(pPlayer, GAUGE_STOCK_OFFSET);
        }

        public static int getCharacterX(int pPlayer)
        {
            return readInt(pPlayer, X_OFFSET);
        }

        public static int getCharacterY(int pPlayer)
        {
            return readInt(pPlayer, Y_OFFSET);
        }

        public static int getSupportX(int pPlayer)
        {
            return readInt(pPlayer, SUPPORT_X_OFFSET);
        }

        public static int getSupportState(int pPlayer)
        {
            return readInt(pPlayer, SUPPORT_STATE_OFFSET);
        }

        public static bool isHitExist(int pPlayer)
        {
            // Any nonzero value counts as a hit; the tests read 10 as true and 0 as false.
            return readInt(pPlayer, HIT_OFFSET) != 0;
        }
    }
}
