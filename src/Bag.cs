using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's gold, careers, items and equipment; Config saves and loads them.
/// </summary>
public class Bag
{
	public static int gold;
	
	/// <summary>
	/// One bit per career, by its place in the career list; the first career is always open.
	/// </summary>
	public static int open_careers;
	
	public static List<Equip> equips=new List<Equip>();
	
	protected static List<Item> items=new List<Item>();
	
	/// <summary>
	/// One item for every configured item type, in config order.
	/// </summary>
	public static Item[] getAll()
	{
		if(items.Count==0){
			foreach(Schemas.ItemConfigItem config in ItemConfig.getInstance().getAll()){
				Item item=new Item();
				item.type=(ItemType)config.type;
				items.Add(item);
			}
		}
		return items.ToArray();
	}
	
	public static Item findByType(ItemType type)
	{
		return System.Array.Find(getAll(),obj=>obj.type==type);
	}
	
	public static void updateCount(ItemType type,int delta)
	{
		findByType(type).count+=delta;
	}
	
	/// <summary>
	/// Null when the equipment is not owned.
	/// </summary>
	public static Equip findEquipById(string id)
	{
		return equips.Find(obj=>obj.id==id);
	}
	
	public static void setEquipBuyed(string id)
	{
		Equip equip=findEquipById(id);
		if(equip==null){
			equip=new Equip();
			equip.id=id;
			equips.Add(equip);
		}
		equip.buyed=true;
		equip.qianghua=1;
	}
	
	public static Equip[] findEquipEquipedByCareer(int career)
	{
		return equips.FindAll(obj=>obj.equip && obj.equip_vocation==career).ToArray();
	}
	
	/// <summary>
	/// The attack an upgrade level gives: 20 a level.
	/// </summary>
	public static int computeAtkValue(int qianghua)
	{
		return qianghua*20;
	}
	
	/// <summary>
	/// The attack an upgradable (type 3) equip adds at its level; other equipment adds none.
	/// </summary>
	public static int getValue(Equip equip)
	{
		return config(equip).type==3 ? computeAtkValue(equip.qianghua) : 0;
	}
	
	static Schemas.EquipConfigEquip config(Equip equip)
	{
		return EquipConfig.getInstance().findById(int.Parse(equip.id));
	}
	
	/// <summary>
	/// Puts the hero's equipped gear on it: the attack it adds and the weapon it holds.
	/// </summary>
	public static void equipFace(PlayerControl cntl)
	{
		int vocation=cntl.playerType==GamePlayerType.P1 ? Game.player.getVocation() : Game.player2.getVocation();
		cntl.atk-=cntl.equip_atk;
		cntl.equip_atk=0;
		cntl.activeWeapon(0);
		foreach(Equip equip in findEquipEquipedByCareer(vocation)){
			cntl.equip_atk+=getValue(equip);
			if(config(equip).career!=0){
				cntl.activeWeapon(int.Parse(equip.id));
			}
		}
		cntl.atk+=cntl.equip_atk;
	}
	
	/// <summary>
	/// Takes one piece's effect off the hero again.
	/// </summary>
	public static void unequip(Equip equip,PlayerControl cntl)
	{
		int value=getValue(equip);
		cntl.atk-=value;
		cntl.equip_atk-=value;
		if(config(equip).career!=0){
			cntl.activeWeapon(0);
		}
	}
	
	/// <summary>
	/// Shows a career's equipped weapon and armour effect on a preview model.
	/// </summary>
	public static void equipFace(int vocation,PreviewPlayerControl cntl)
	{
		cntl.activeWeapon(0);
		Transform buff=cntl.transform.Find("body_buff");
		if(buff!=null){
			Object.DestroyImmediate(buff.gameObject);
		}
		foreach(Equip equip in findEquipEquipedByCareer(vocation)){
			if(config(equip).career!=0){
				cntl.activeWeapon(int.Parse(equip.id));
			}else if(equip.id!="14"){
				GameObject effect=Object.Instantiate(Resources.Load("effect/buff_"+(int.Parse(equip.id)-10))) as GameObject;
				effect.name="body_buff";
				effect.transform.parent=cntl.transform;
				effect.transform.localPosition=Vector3.zero;
				effect.transform.localScale=Vector3.one;
			}
		}
	}
}
