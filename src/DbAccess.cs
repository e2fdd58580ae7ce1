using Mono.Data.Sqlite;

/// <summary>
/// Opens one SQLite database and runs the reads and writes of Profile, Shop, Gun and Hat on it.
/// Values go in as parameters; table names, column names and the callers' conditions are used as given.
/// </summary>
public class DbAccess
{
	private SqliteConnection dbConnection;

	public DbAccess (string connectionString)
	{
		dbConnection = new SqliteConnection (connectionString);
		dbConnection.Open ();
	}

	public SqliteDataReader ReadFullTable (string tableName, string condition)
	{
		return CreateCommand ("SELECT * FROM " + tableName + " " + condition).ExecuteReader ();
	}

	public SqliteDataReader UpdateInto (string tableName, string[] cols, int[] values, string selectKey, string selectValue)
	{
		SqliteCommand command = CreateUpdate (tableName, cols, values, selectKey + " = @selectValue");
		command.Parameters.AddWithValue ("@selectValue", selectValue);
		return command.ExecuteReader ();
	}

	/// <summary>
	/// Returns how many rows changed, so Gun and Hat can insert when none matched.
	/// </summary>
	public int UpdateInto (string tableName, string[] cols, int[] values, string condition)
	{
		return CreateUpdate (tableName, cols, values, condition).ExecuteNonQuery ();
	}

	public SqliteDataReader InsertIntoSpecific (string tableName, string[] cols, string[] values)
	{
		string[] names = new string[values.Length];
		for (int i = 0; i < values.Length; i++) {
			names [i] = "@value" + i;
		}
		SqliteCommand command = CreateCommand ("INSERT INTO " + tableName + " (" + string.Join (", ", cols) + ") VALUES (" + string.Join (", ", names) + ")");
		for (int i = 0; i < values.Length; i++) {
			command.Parameters.AddWithValue (names [i], values [i]);
		}
		return command.ExecuteReader ();
	}

	private SqliteCommand CreateUpdate (string tableName, string[] cols, int[] values, string condition)
	{
		string[] sets = new string[cols.Length];
		for (int i = 0; i < cols.Length; i++) {
			sets [i] = cols [i] + " = @value" + i;
		}
		SqliteCommand command = CreateCommand ("UPDATE " + tableName + " SET " + string.Join (", ", sets) + " WHERE " + condition);
		for (int i = 0; i < values.Length; i++) {
			command.Parameters.AddWithValue ("@value" + i, values [i]);
		}
		return command;
	}

	private SqliteCommand CreateCommand (string sql)
	{
		SqliteCommand command = dbConnection.CreateCommand ();
		command.CommandText = sql;
		return command;
	}
}
