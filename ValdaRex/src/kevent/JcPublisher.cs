/*
 * Raises JcEvent with a new JcEventArgs for each edit; the null-conditional call makes sending
 * with no subscribers do nothing.
 */
using System;

namespace ValdaRex.kevent
{
    /// <summary>把单元修改发给所有打开的主对话框.</summary>
    public class JcPublisher
    {
        public event EventHandler<JcEventArgs> JcEvent;

        public void SendMessage(object sender, int rowIndex, int colIndex, string text)
        {
            JcEvent?.Invoke(sender, new JcEventArgs { OprRowIndex = rowIndex, OprColIndex = colIndex, OprString = text });
        }
    }
}
