/*
 * Splits one level number into an enemy's draw time, accuracy, gun and stamina by reading it as a
 * mixed-radix number whose digits, lowest first, index the four tables. ToString encodes the
 * chosen gun and indices.
 */
using UnityEngine;

public class EnemyDifficulty
{
	private static int[] accuracyArray = new int[]{ 2, 8, 14, 18 };
	private static float[] drawGunTimeArray = new float[]{ 1f, 0.8f, 0.6f, 0.4f, 0.2f };
	private static int[] gunIdArray = new int[]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13,14 };
	private static float[] staminaArray = new float[]{ 0f, 0.2f, 0.4f };
	public static int MAXLEVEL = 900;
	public int gunId;
	public int accuracy;
	public float drawGunTime;
	public int bulletCount;
	public float stamina;
	private int drawGunIndex;
	private int accuracyIndex;
	private int gunIdIndex;

	public EnemyDifficulty (int value)
	{
		// The table lengths multiply to 5*4*15*3 = 900, so clamping to 899 keeps the stamina index
		// inside its table.
		if (value >= MAXLEVEL) {
			value = MAXLEVEL - 1;
		}
		int drawLen = drawGunTimeArray.Length;
		int accuracyLen = accuracyArray.Length;
		int gunIdLen = gunIdArray.Length;
		int staminaLen = staminaArray.Length;
		drawGunIndex = value % drawLen;
		drawGunTime = drawGunTimeArray [drawGunIndex];
		accuracyIndex = (value % (drawLen * accuracyLen)) / drawLen;
		accuracy = accuracyArray [accuracyIndex];
		// For 123: draw index 123 % 5 = 3, accuracy index (123 % 20) / 5 = 0, gun index (123 %
		// 300) / 20 = 6, stamina index (123 % 900) / 300 = 0.
		gunIdIndex = (value % (drawLen * accuracyLen * gunIdLen)) / (drawLen * accuracyLen);
		gunId = gunIdArray [gunIdIndex];
		int stIndex = (value % (drawLen * accuracyLen * gunIdLen * staminaLen)) / (drawLen * accuracyLen * gunIdLen);
		stamina = staminaArray [stIndex];
	}

	public override string ToString ()
	{
		// The two indices are joined with no separator, so level 123 gives "6.03".
		return gunId + "." + accuracyIndex + string.Empty + drawGunIndex;
	}
}
