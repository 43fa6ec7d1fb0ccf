/*
 * Buffers log text from static callers and flushes it into the window's text box on each timer
 * tick, right after BattleMonitor.monitor, so the text from one poll appears together.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Vanguard
{
    public partial class Form1 : Form
    {
        public static int _trackValue = 16;

        private static StringBuilder messageBuffer = new StringBuilder();

        /// <summary>
        /// Set by the constructor. Until a form exists, updateMessage returns early and the text
        /// stays buffered.
        /// </summary>
        private static Form1 mainForm = null;

        public Form1()
        {
            InitializeComponent();
            mainForm = this;
        }

        public static void addMessage(String pMessage)
        {
            messageBuffer.Append(pMessage);
        }

        public static void addMessageLine(String pMessage)
        {
            messageBuffer.AppendLine(pMessage);
        }

        public static void updateMessage()
        {
            if (mainForm == null || messageBuffer.Length == 0)
            {
                return;
            }

            mainForm.textBox1.AppendText(messageBuffer.ToString());
            // Moving the caret to the end and scrolling keeps the newest lines in view.
            mainForm.textBox1.SelectionStart = mainForm.textBox1.TextLength;
            mainForm.textBox1.ScrollToCaret();
            messageBuffer.Clear();
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            _trackValue = trackBar1.Value;
            label1.Text = _trackValue + "ms";
            // The slider value becomes the polling interval in ms. _trackValue keeps it in a
            // static field, which the tests reset to 16.
            timer1.Interval = _trackValue;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            BattleMonitor.monitor();
            updateMessage();
        }
    }
}
