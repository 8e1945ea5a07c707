/// <summary>
/// Runs a pause menu of six options whose actions are static delegates assigned from outside.
/// Update maps the keys: quit cancels, select confirms, and the arrows move option_index in a
/// cycle. Down from 5 gives (5+1)%6 = 0, and up from 0 wraps to 5. updateOption then turns on the
/// toggle named Grid/Option01 to Grid/Option06 for index 0 to 5. confirm calls the delegate for the
/// current index, cancel calls the first, and both then close the panel. Opening and closing call
/// HpPanel's openConfirmTips and openPauseTips.
/// </summary>
public class PausePanel : PanelBase
{

    public static OnButtonClick option1Button = null;
    public static OnButtonClick option2Button;
    public static OnButtonClick option3Button;
    public static OnButtonClick option4Button;
    public static OnButtonClick option5Button;
    public static OnButtonClick option6Button;

    public int option_index;

    public static PausePanel instance;
    public PausePanel() { }
    void Start()
    {

    }

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        if (Game.isQuitKeyUp(false))
        {
            cancel();
        }
        else if (Game.isSelectKeyUp(false))
        {
            confirm();
        }
        else if (Game.isDownArrow())
        {
            option_index = (option_index + 1) % 6;
            updateOption();

        }
        else if (Game.isUpArrow())
        {
            option_index--;
            if (option_index < 0)
            {
                option_index = 5;
            }
            updateOption();
        }
    }

    public void updateOption()
    {
        transform.Find(string.Format("Grid/Option{0:00}", option_index + 1)).GetComponent<UIToggle>().value = true;
    }
    public override void activePanel()
    {
        base.activePanel();
        if (HpPanel.instance!=null)
        {
            HpPanel.instance.openConfirmTips();
        }
    }
    public override void deactivePanel()
    {
        base.deactivePanel();

        if (HpPanel.instance != null)
        {
            HpPanel.instance.openPauseTips();
        }
    }
    public void cancel()
    {
        option1Button();
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
    }
    public void confirm()
    {
        switch (option_index)
        {
            case 0:
                option1Button();
                break;
            case 1:
                option2Button();
                break;
            case 2:
                option3Button();
                break;
            case 3:
                option4Button();
                break;
            case 4:
                option5Button();
                break;
            case 5:
                option6Button();
                break;
        }
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
    }
}
