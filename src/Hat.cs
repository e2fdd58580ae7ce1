/*
 * Holds one hat's catalog and ownership data. SaveToDatabase writes its in-use state and owned
 * count to the current user's equipment row and inserts a new row when the update reports nothing
 * changed.
 */
using UnityEngine;

public class Hat
{
	public int id;
	public int cost;
	public int unlockLevel;
	public int ownCount;
	public int inuse;

	public void SaveToDatabase ()
	{
		// A result of zero or less is treated as "no row yet".
		int result = DataCenter.Instance.ProfileDbAccess.UpdateInto ("equipment", 
			                     new string[] {
				"inuse",
				"count"
			}, 
			                     new int[] {
				this.inuse,
				this.ownCount
			}, " userid=" + DataCenter.Instance.CurrentProfile.userid +
		                     " and id=" + this.id + " and eid=0");
		// this id's hat hasn't been saved,save it!
		if (result <= 0) {
			// The update matches eid=0, so a row inserted here is found again only if
			// EquipmentType.Hat has the value 0. The reader returned by the insert is disposed at
			// once.
			using (DataCenter.Instance.ProfileDbAccess.InsertIntoSpecific (
				"equipment",
				new string[] {
					"eid",
					"id",
					"inuse",
					"count",
					"userid"
				},
				new string[] {
					(int)EquipmentType.Hat + string.Empty,
					this.id + string.Empty,
					this.inuse + string.Empty,
					this.ownCount + string.Empty,
					DataCenter.Instance.CurrentProfile.userid
				})) {
			}
		}
	}
}
