/// <summary>
/// A piece of equipment the player owns: bought, worn by a career (equip_vocation) or not, and
/// upgraded from level 1 to 10 (qianghua).
/// </summary>
public class Equip
{
	public string id;
	public bool buyed;
	public bool equip;
	public int equip_vocation;
	public int qianghua;
}
