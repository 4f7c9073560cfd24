/*
 * Serializable record of a unit's id, hit points, AvatarTexture value, game object and class; the
 * constructor copies each argument into its field.
 */
using UnityEngine;

[System.Serializable]
public class Unit
{
	public enum UnitClass
	{
		Warrior
	};

	public int UnitId;
	public int UnitHP;
	public int AvatarTexture;

	public GameObject		gUnit;
	public UnitClass		valUnitClass;

	
	public Unit(int UnitId, int UnitHP, int AvatarTexture, GameObject gUnit, UnitClass valUnitClass)
	{
		this.UnitId = UnitId;
		this.UnitHP = UnitHP;
		this.AvatarTexture = AvatarTexture;
		this.gUnit = gUnit;
		this.valUnitClass = valUnitClass;
	}
}
