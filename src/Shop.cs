/*
 * Builds the gun and hat catalogs from the built-in database, ordered by id. It then overlays the
 * current user's in-use flags and owned counts from the profile database's equipment table.
 * Equipment rows are applied with gunList[id] and hatList[id], so catalog ids must start at 0 and
 * be contiguous; for example, the row for hat id 2 must be the third hat read. Rows whose eid is
 * neither Hat nor Gun are skipped by the switch. Each reader is disposed by its using block.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop
{
	public List<Gun> gunList = new List<Gun> ();
	public List<Hat> hatList = new List<Hat> ();

	public Shop ()
	{
		using (Mono.Data.Sqlite.SqliteDataReader reader = DataCenter.Instance.BuildinDbAccess.ReadFullTable ("gun", " order by id asc")) {
			while (reader.Read ()) {
				int id = reader.GetInt32 (reader.GetOrdinal ("id"));
				int unlockLevel = reader.GetInt32 (reader.GetOrdinal ("unlock_level"));
				int cost = reader.GetInt32 (reader.GetOrdinal ("cost"));
				int bulletCount = reader.GetInt32 (reader.GetOrdinal ("bullet_count"));
				float interval = reader.GetFloat (reader.GetOrdinal ("interval"));
				Gun gun = new Gun ();
				gun.id = id;
				gun.cost = cost;
				gun.bulletCount = bulletCount;
				gun.interval = interval;
				gun.unlockLevel = unlockLevel;

				gunList.Add (gun);
			}
		}
		using (Mono.Data.Sqlite.SqliteDataReader reader = DataCenter.Instance.BuildinDbAccess.ReadFullTable ("hat", " order by id asc")) {
			while (reader.Read ()) {
				int id = reader.GetInt32 (reader.GetOrdinal ("id"));
				int unlockLevel = reader.GetInt32 (reader.GetOrdinal ("unlock_level"));
				int cost = reader.GetInt32 (reader.GetOrdinal ("cost"));
				Hat hat = new Hat ();
				hat.id = id;
				hat.cost = cost;
				hat.unlockLevel = unlockLevel;
				hatList.Add (hat);
			}
		}
		string userId = DataCenter.Instance.CurrentProfile.userid;
		// The user id is concatenated directly into the where clause.
		using (Mono.Data.Sqlite.SqliteDataReader reader = DataCenter.Instance.ProfileDbAccess.ReadFullTable ("equipment", " where userid= " + userId)) {
			while (reader.Read ()) {
				int eid = reader.GetInt32 (reader.GetOrdinal ("eid"));
				int id = reader.GetInt32 (reader.GetOrdinal ("id"));
				int inuse = reader.GetInt32 (reader.GetOrdinal ("inuse"));
				int count = reader.GetInt32 (reader.GetOrdinal ("count"));
				EquipmentType equipType = (EquipmentType)eid;
				switch (equipType) {
				case EquipmentType.Hat:
					hatList [id].inuse = inuse;
					hatList [id].ownCount = count;
					break;
				case EquipmentType.Gun:
					gunList [id].inuse = inuse;
					gunList [id].ownCount = count;
					break;
				}
			}
		}
	}
}
