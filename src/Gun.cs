/*
 * Holds one gun's shop and ownership data and saves its owned count and in-use flag for the
 * current user.
 */
using UnityEngine;

public class Gun
{
	public int id;
	public int cost;
	public int bulletCount;
	public float interval;
	public int unlockLevel;
	public int ownCount;
	public int inuse;

	public void SaveToDatabase ()
	{
		// Updates the matching row first; when no row is affected, it inserts one, so the first
		// save for a gun creates its record.
		int result = DataCenter.Instance.ProfileDbAccess.UpdateInto ("equipment", new string[]{ "inuse", "count" }, new int[]{ inuse, ownCount }, " userid=" + DataCenter.Instance.CurrentProfile.userid + " and id=" + id + " and eid=1");
		if (result <= 0) {
			using (DataCenter.Instance.ProfileDbAccess.InsertIntoSpecific ("equipment", new string[]{ "eid", "id", "inuse", "count","userid" }, new string[]{ (int)EquipmentType.Gun + string.Empty, id + string.Empty, inuse + string.Empty, ownCount + string.Empty,DataCenter.Instance.CurrentProfile.userid })) {
			}
		}

	}
}
