/*
 * Loads a player's row from the profile table and writes selected fields back to it. CreateProfile
 * builds the object from the row whose userid matches. Each Save method then updates only its
 * named columns in that row, using the current field values and the stored userid as the key.
 * Callers change fields first, then call the matching Save.
 */
using Mono.Data.Sqlite;
using System.Data;

public class Profile
{	
	public string userid;
	public int lives;
	public int coin;
	public int currentScore;
	public int highScore;
	public int userLevel;
	public int currentXp;
	public int round;
	public int playerId;

	public static Profile CreateProfile (string userId)
	{
		long numericUserId;
		// A userId that is not a valid integer returns null before any query is run, and only the
		// parsed number goes into the where clause.
		if (!long.TryParse (userId, out numericUserId)) {
			return null;
		}
		using (SqliteDataReader sqlReader = DataCenter.Instance.ProfileDbAccess.ReadFullTable("profile","where userid=" + numericUserId)) {
			// Only the first matching row is used; with no rows the loop ends and the method
			// returns null.
			while (sqlReader.Read ()) {
				Profile profile = new Profile ();
				profile.lives = sqlReader.GetInt32 (sqlReader.GetOrdinal ("lives"));
				profile.coin = sqlReader.GetInt32 (sqlReader.GetOrdinal ("coin"));
				profile.userLevel = sqlReader.GetInt32 (sqlReader.GetOrdinal ("level"));
				profile.currentXp = sqlReader.GetInt32 (sqlReader.GetOrdinal ("current_xp"));
				profile.highScore = sqlReader.GetInt32 (sqlReader.GetOrdinal ("high_score"));
				profile.currentScore = sqlReader.GetInt32 (sqlReader.GetOrdinal ("current_score"));
				profile.playerId = sqlReader.GetInt32 (sqlReader.GetOrdinal ("player_id"));
				profile.round = sqlReader.GetInt32 (sqlReader.GetOrdinal ("round"));
				// Keeps the caller's original string, which every Save method uses as the key.
				profile.userid = userId;
				return profile;
			}
		}
		return null;
	}
	public void SavePlayerId(int pid)
	{
		// Skips the database write when the id is unchanged.
		if (playerId != pid) {
			playerId = pid;
			// The using block disposes whatever UpdateInto returns as soon as the update call
			// completes.
			using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "player_id" }, new int[]{ playerId }, "userid", userid)) {
			}
		}
	}
	public void SaveCoin ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "coin" }, new int[]{ coin }, "userid", userid)) {
		}
	}
	public void SaveCurrentScoreAndRound ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "current_score","round" }, new int[]{ currentScore,round }, "userid", userid)) {
		}
	}
	public void SaveHighScore ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "high_score" }, new int[]{ highScore }, "userid", userid)) {
		}
	}
	public void SaveLives ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "lives" }, new int[]{ lives }, "userid", userid)) {
		}
	}
	public void SaveCoinAndXp ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "coin","current_xp" }, new int[]{ coin,currentXp }, "userid", userid)) {
		}
	}
	public void SaveUserLevelAndXp ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "level","current_xp" }, new int[]{ userLevel,currentXp}, "userid", userid)) {
		}
	}
	public void SaveCoinAndLives ()
	{
		using (DataCenter.Instance.ProfileDbAccess.UpdateInto ("profile", new string[]{ "coin","lives" }, new int[]{ coin,lives }, "userid", userid)) {
		}
	}
}
