/// <summary>
/// The gift-code panel's messages.
/// </summary>
public class StringUtil
{
	public const string ACTIVE_CODE_HAS_USED="本机已经领取过礼包";
	public const string ACTIVE_CODE_USED="礼包码兑换成功";
	public const string ACTIVE_CODE_INCORRECT="礼包码不正确，请重新输入";
}
