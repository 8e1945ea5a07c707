/// <summary>
/// A hero's stats between stages: its career (vocation), level and what it has left.
/// </summary>
public class PlayerDetailData
{
	private int id;
	/// <summary>
	/// Starts at 1, so a new instance has career 1 until setVocation runs. PlayerControl.Start
	/// looks up the career config by this value and takes the hero's maxhp and maxmp from it.
	/// </summary>
	private int vocation=1;
	private int level;
	/// <summary>
	/// PlayerControl.Start copies hp, mp, angry, atk (plus equip_atk), def and crit into the hero.
	/// The maxima come from the career config, not from this class.
	/// </summary>
	private int hp;
	private int mp;
	private int angry;
	private int hitRate;
	private int atk;
	private int crit;
	private int dodge;
	private int def;

	public void setId(int id) { this.id=id; }
	public int getId() { return id; }
	public void setVocation(int vocation) { this.vocation=vocation; }
	public int getVocation() { return vocation; }
	public void setLevel(int level) { this.level=level; }
	public void setHp(int hp) { this.hp=hp; }
	public int getHp() { return hp; }
	public void setMp(int mp) { this.mp=mp; }
	public int getMp() { return mp; }
	public void setAngry(int angry) { this.angry=angry; }
	public int getAngry() { return angry; }
	public void setHitRate(int hitRate) { this.hitRate=hitRate; }
	public void setAtk(int atk) { this.atk=atk; }
	public int getAtk() { return atk; }
	public void setCrit(int crit) { this.crit=crit; }
	public int getCrit() { return crit; }
	public void setDodge(int dodge) { this.dodge=dodge; }
	public void setDef(int def) { this.def=def; }
	public int getDef() { return def; }
}
