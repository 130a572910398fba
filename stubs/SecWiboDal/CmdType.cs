// Stand-in for the maker's data-access library SecWiboDal, which can't be had here.
// Every command type name the Org classes set. The text kinds run a SQL string as given when no
// arguments follow it; every other call names a routine of the schema (see CDAL).
namespace SecWiboDal
{
	public enum CmdType
	{
		Text, TEXT, Sql, SQL, SqlString, SQLString, TextSql,
		StoredProcedure, StoreProcedure, StoreProc, SP, Function, FnTable
	}
}
