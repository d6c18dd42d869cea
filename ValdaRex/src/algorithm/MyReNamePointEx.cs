/*
 * Ignores the old name and numbers from the given index. The post-increment means index 5 yields
 * "A5" first and then "A6".
 */
using System;

namespace ValdaRex.algorithm
{
    public class MyReNamePointEx : IEditName
    {
        private String preNameChar;
        private int pointIndex;

        public MyReNamePointEx(string preNameChar, int pointIndex)
        {
            this.preNameChar = preNameChar;
            this.pointIndex = pointIndex;
        }

        public string GetNewName(string oldName)
        {
            return string.Format("{0}{1}", preNameChar, pointIndex++);
        }
    }
}
