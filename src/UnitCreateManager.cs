/*
 * Holds four inspector-edited arrays of unit definitions: one blue list and three red lists, for
 * units, tanks and robots. There are no methods; the component only carries data for other code to
 * read. The four element classes have the same fields but are separate types, so an entry cannot
 * be placed in another array without copying it field by field.
 */
using UnityEngine;
using System;

public class UnitCreateManager : MonoBehaviour 
{
	/// <summary>
	/// In plain C#, each initializer makes a one-slot array holding null; serialized scene data
	/// replaces it when present.
	/// </summary>
	public UnitCreateRed[] UnitsRed = new UnitCreateRed[1];
	public TankCreateRed[] TankRed = new TankCreateRed[1];
	public RobotCreateRed[] RobotRed = new RobotCreateRed[1];
	public UnitCreateBlue[] UnitsBlue = new UnitCreateBlue[1];


	/// <summary>
	/// [Serializable] lets Unity save these nested classes and edit them as array elements in the
	/// inspector.
	/// </summary>
	[Serializable]
	public class UnitCreateBlue
	{
		public GameObject _Unit;
		public int _ID;
		public Texture _Icon;
		public float _TimeCreate;
		public int _Rank;
		public int _HP;
		public int _Cage;
		public float _RechargeTime;
		public float _speedBullet;
		public float _TimeShoot;
		public float _Damage;
		public float _DistanceToTarget;
		public int _PercentRicochet;
		public float _Armor;
		public bool _Unlock;
	}

	/// <summary>
	/// Same field set as UnitCreateBlue, kept as its own type for the red unit list.
	/// </summary>
	[Serializable]
	public class UnitCreateRed
	{
		public GameObject _Unit;
		public int _ID;
		public Texture _Icon;
		public float _TimeCreate;
		public int _Rank;
		public int _HP;
		public int _Cage;
		public float _RechargeTime;
		public float _speedBullet;
		public float _TimeShoot;
		public float _Damage;
		public float _DistanceToTarget;
		public int _PercentRicochet;
		public float _Armor;
		public bool _Unlock;
	}

	/// <summary>
	/// Same field set again; this type is used only by the TankRed array.
	/// </summary>
	[Serializable]
	public class TankCreateRed
	{
		public GameObject _Unit;
		public int _ID;
		public Texture _Icon;
		public float _TimeCreate;
		public int _Rank;
		public int _HP;
		public int _Cage;
		public float _RechargeTime;
		public float _speedBullet;
		public float _TimeShoot;
		public float _Damage;
		public float _DistanceToTarget;
		public int _PercentRicochet;
		public float _Armor;
		public bool _Unlock;
	}

	/// <summary>
	/// Same field set again; this type is used only by the RobotRed array.
	/// </summary>
	[Serializable]
	public class RobotCreateRed
	{
		public GameObject _Unit;
		public int _ID;
		public Texture _Icon;
		public float _TimeCreate;
		public int _Rank;
		public int _HP;
		public int _Cage;
		public float _RechargeTime;
		public float _speedBullet;
		public float _TimeShoot;
		public float _Damage;
		public float _DistanceToTarget;
		public int _PercentRicochet;
		public float _Armor;
		public bool _Unlock;
	}
}
