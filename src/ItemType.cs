/// <summary>
/// Item types; the values are ItemConfigItem.type and the two-digit icon names ("01".."06").
/// </summary>
public enum ItemType
{
	Hp = 1,
	Mp = 2,
	Atk = 3,
	Defend = 4,
	Cri = 5,
	Angry = 6
}
