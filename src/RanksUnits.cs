/*
 * Holds a table of rank tiers and picks a unit's rank from its kill count.
 */
using UnityEngine;

public class RanksUnits : MonoBehaviour {

	public int SetRanks(int kill)
	{
		for(int i = 0; i <= Rank.Length-1;i++)
		{
			// The first entry whose assign equals kill and whose index differs from
			// ShotingInTarget.IDRanks wins, and its ID is returned; otherwise the current IDRanks
			// stays.
			if(kill == Rank[i].assign && i != GetComponent<ShotingInTarget>().IDRanks)
			{
				return Rank[i].ID;
			}
		}

		return GetComponent<ShotingInTarget>().IDRanks;
	}

	[System.Serializable]
	public class RanksInfo
	{
			public int ID;

			public int assign;

			public Material znak;

			public int Cage;

	        public float RechargeTime;

     		public float speedBullet;

     		public float TimeShoot;

    		public float Damage;

    		public float DistanceToTarget;

    		public int PercentRicochet;

    		public float Armor;
	}

	public RanksInfo[] Rank = new RanksInfo[1];
}
