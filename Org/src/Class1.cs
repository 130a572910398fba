/*
 * Declares a class with no members beyond an empty constructor.
 */
namespace Org
{
	public class Class1
	{
		public Class1()
		{
		}
	}
}
