/// <summary>
/// Edits the music and sound switches. activePanel copies Config.music and Config.sound into the
/// two toggles. confirm writes them back, saves the file, closes the panel and mutes music when it
/// is off, while close leaves Config untouched. Every deactivation runs closeDelegate once if it is
/// set, then clears it and resets index, so callers must set the delegate again before each
/// opening.
/// </summary>
public class SettingPanel : PanelBase
{
    public static OnButtonClick closeDelegate;

    public static SettingPanel instance = null;

    public int index = 0;

    public SettingPanel() { }
    void Start()
    {
    }
    void Awake()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {

    }

    void updateOptions()
    {
        for (int i = 0; i < transform.Find("List").childCount; i++)
        {
            transform.Find("List").GetChild(i).Find("Flag").gameObject.SetActive(false);
        }
    }
    public override void activePanel()
    {
        base.activePanel();
        transform.Find("List/Option1/Toggle").GetComponent<UIToggle>().value = Config.music;
        transform.Find("List/Option2/Toggle").GetComponent<UIToggle>().value = Config.sound;
    }
    public override void deactivePanel()
    {
        base.deactivePanel();

        if (closeDelegate != null)
        {
            closeDelegate();

        }
        closeDelegate = null;
        index = 0;
    }
    public void close()
    {
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
    }
    public void confirm()
    {
        Config.music = transform.Find("List/Option1/Toggle").GetComponent<UIToggle>().value;
        Config.sound = transform.Find("List/Option2/Toggle").GetComponent<UIToggle>().value;
        Config.saveFile();
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
        MusicManager.getInstance().mute(!Config.music);
    }
}
