/*
 * Ignores the old name and returns the prefix plus a counter that starts at 1, such as "P1" and
 * then "P2".
 */
namespace ValdaRex.algorithm
{
    public class MyReNamePoint : IEditName
    {
        private string preStr;
        private int js = 0;

        public MyReNamePoint(string preStr)
        {
            this.preStr = preStr;
        }

        public string GetNewName(string oldName)
        {
            return string.Format("{0}{1}", preStr, ++js);
        }
    }
}
