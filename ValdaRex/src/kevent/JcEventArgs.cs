/*
 * Carries one table cell edit: the row and column index plus the cell's new text.
 */
using System;

namespace ValdaRex.kevent
{
    /// <summary>表格单元修改消息: 行, 列, 新值.</summary>
    public class JcEventArgs : EventArgs
    {
        public int OprRowIndex { get; set; }
        public int OprColIndex { get; set; }
        public string OprString { get; set; }
    }
}
