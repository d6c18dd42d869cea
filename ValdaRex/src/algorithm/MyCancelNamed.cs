/*
 * Name editor that blanks every name by returning an empty string.
 */
namespace ValdaRex.algorithm
{
	public class MyCancelNamed : IEditName
	{
		public string GetNewName(string oldName)
		{
			return string.Empty;
		}
	}
}
