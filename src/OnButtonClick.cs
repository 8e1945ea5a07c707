/// <summary>
/// A button's callback on the message, shop, pause, setting and result panels.
/// </summary>
public delegate void OnButtonClick();
