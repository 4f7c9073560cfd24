/*
 * Caches the parts of an info window in Data under fixed keys, finding each one by a hierarchy
 * path that starts with the window's own name. It also offers calls that hide the resource icons
 * and the ability objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsInfo : MonoBehaviour
{
    /// <summary>
    /// Filled once in Awake; OffIcon reads it by key, so it must not be used before Awake has run.
    /// </summary>
    public Dictionary<string, GameObject> Data = new Dictionary<string, GameObject>();
    public GameObject[] Ability;
    public tk2dButton ButtonBuy;
    public tk2dButton ButtonBuyFree;

    void Awake()
    {
        // GameObject.Find with a slash path matches a hierarchy path and returns only active
        // objects, so the window's name must be unique and its children active when Awake runs. A
        // missing child stores null, except for the three block entries, whose .gameObject access
        // throws instead.
        Data.Add("IUnit", GameObject.Find(gameObject.name + "/Button_Struct_Unit"));
        Data.Add("IMinerals", GameObject.Find(gameObject.name + "/Button_Buy_Update/Button_Struct_BlockMineral").gameObject);
        Data.Add("ITech", GameObject.Find(gameObject.name + "/Button_Buy_Update/Button_Struct_BlockTech").gameObject);
        Data.Add("IMoney", GameObject.Find(gameObject.name + "/Button_Buy_Update/Button_Struct_BlockMoney").gameObject);
        Data.Add("ICost", GameObject.Find(gameObject.name + "/Button_Buy_Update/Cost"));
        Data.Add("IState", GameObject.Find(gameObject.name + "/Button_Buy_Update/State"));

        Data.Add("IAtackRange", GameObject.Find(gameObject.name + "/skills_unit_point/AtackRange"));
        Data.Add("IDamage", GameObject.Find(gameObject.name + "/skills_unit_point/Damage"));
        Data.Add("IHP", GameObject.Find(gameObject.name + "/skills_unit_point/HP"));
        Data.Add("ISpeed", GameObject.Find(gameObject.name + "/skills_unit_point/Speed"));
        Data.Add("ITimeArrival", GameObject.Find(gameObject.name + "/skills_unit_point/TimeArrival"));
        Data.Add("ICount", GameObject.Find(gameObject.name + "/skills_unit_point/Count"));
        Data.Add("IName", GameObject.Find(gameObject.name + "/Name"));

        Data.Add("IAbility1", GameObject.Find(gameObject.name + "/Abilitys/Ability1"));
        Data.Add("IAbility2", GameObject.Find(gameObject.name + "/Abilitys/Ability2"));
        Data.Add("IAbility3", GameObject.Find(gameObject.name + "/Abilitys/Ability3"));
        
        Data.Add("IAbility1Cost", GameObject.Find(gameObject.name + "/Abilitys/Ability1/Cost"));
        Data.Add("IAbility2Cost", GameObject.Find(gameObject.name + "/Abilitys/Ability2/Cost"));
        Data.Add("IAbility3Cost", GameObject.Find(gameObject.name + "/Abilitys/Ability3/Cost"));

        Data.Add("IAbility1Money", GameObject.Find(gameObject.name + "/Abilitys/Ability1/Button_Struct_BlockMoney"));
        Data.Add("IAbility2Money", GameObject.Find(gameObject.name + "/Abilitys/Ability2/Button_Struct_BlockMoney"));
        Data.Add("IAbility3Money", GameObject.Find(gameObject.name + "/Abilitys/Ability3/Button_Struct_BlockMoney"));
    }

    public void OffIcon()
    {
        // Hides the mineral, tech and money blocks together.
        Data["IMinerals"].SetActive(false);
        Data["ITech"].SetActive(false);
        Data["IMoney"].SetActive(false);
    }

    public void OffAbility()
    {
        // Deactivates each non-null entry of Ability and skips empty slots.
        for (int q = 0; q <= Ability.Length - 1; q++)
        {
            if (Ability[q] != null)
            {
                Ability[q].SetActive(false);
            }
        }
    }
}
