/*
 * Keeps a name from its first digit onward and puts preStr in place of whatever came before it, so
 * prefix "JC" turns "ZD12" into "JC12".
 */
namespace ValdaRex.algorithm
{
	public class MyAlertNamePre : IEditName
	{
        private string preStr;

        public int getCount()
        {
            return count;
        }

        private int count=0;
        public MyAlertNamePre(string preStr)
        {
            this.preStr = preStr;
        }

		public string GetNewName(string oldName)
		{
            // An empty name stays empty and is not counted.
            if(oldName.Equals("")) return string.Empty;
            count++;

            //提前数字
            int i=0;
            for (; i < oldName.Length; i++)
            {
                if (oldName[i] >= '0' && oldName[i] <= '9')
                {
                    break;
                }
            }
            // A name with no digit becomes preStr alone.
            if(i==oldName.Length) return preStr;

            return preStr+oldName.Substring(i);
        }
    }
}
