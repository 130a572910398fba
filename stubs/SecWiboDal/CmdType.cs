// Stand-in for the maker's data-access library SecWiboDal, which can't be had here.
// The command types the Org classes set. Text runs a SQL string as given when no arguments follow it;
// every other call names a routine of the schema (see CDAL).
namespace SecWiboDal
{
	public enum CmdType
	{
		Text, StoredProcedure, Function
	}
}
