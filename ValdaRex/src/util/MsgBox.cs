/*
 * Wraps the Windows Forms message box with an empty caption. Question casts its int to
 * MessageBoxButtons, and the constants 0 to 5 match that enum's values, so YesNo (4) gives a
 * Yes/No box.
 */
using ZwSoft.ZwCAD.EditorInput;
using System.Windows.Forms;

namespace ValdaRex.util
{
    public class MsgBox
    {
        public const int OK = 0x00000000;
        public const int OKCancel = 0x00000001;
        public const int AbortRetryIgnore = 0x00000002;
        public const int YesNoCancel = 0x00000003;
        public const int YesNo = 0x00000004;
        public const int RetryCancel = 0x00000005;

        public static DialogResult Info(string msg)
        {
            return MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Error(string msg)
        {
            return MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Question(string msg, int btnVal)
        {
            // A value outside 0 to 5 is no defined button set, and MessageBox.Show rejects it with
            // an exception.
            MessageBoxButtons btn = (MessageBoxButtons)btnVal;
            return MessageBox.Show(msg, "", btn, MessageBoxIcon.Question);
        }
    }
}
