/*
 * Shows a one-time introduction of a monster. activeThisPanel records the id and the exit callback
 * in static fields and opens the panel. Its activePanel fills the name and type from
 * MonsterConfig, loads the model under the Model child and hides every object tagged Monster. The
 * actionScale coroutine then runs the main camera animation, reveals the panel after one second,
 * and closes it showTime seconds later through exit. exit fires the callback and shows the hidden
 * objects again. FixedUpdate keeps the model spinning in the meantime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemonstratePanel : PanelBase
{

    public delegate void ExitCallback();
    protected static string monsterId;
    protected static ExitCallback callback;
    protected UIProgressBar action;
    protected UIProgressBar attack;
    protected UIProgressBar defend;
    protected UIProgressBar range;
    protected UILabel name;
    protected UILabel typeName;
    protected UILabel desc;
    protected GameObject model;
    protected float modelScale = 150;//100 monster_型的prefab有的背景系数变了，所以大一些
    /// <summary>
    /// Ids already introduced. The set is static, so it outlives any one panel and each id is shown
    /// only once.
    /// </summary>
    protected static HashSet<string> showedIds = new HashSet<string>();
    protected float speed = -5;
    protected float showTime = 2f;
    public static DemonstratePanel instance;
    protected static GameObject[] monster_objs;
    void Awake()
    {
             
        if (instance==null)
        {
            instance = this;

        }
    }

    /// <summary>
    /// A repeated id skips the panel and runs the callback at once, so callers get their callback
    /// whether or not the panel opens.
    /// </summary>
    public static void activeThisPanel(string monsterIdValue,ExitCallback callbackValue=null) {
        
        if (showedIds.Contains(monsterIdValue))
        {
            if (callbackValue != null)
            {
                callbackValue();

            }
            return;
        }
        
        monsterId = monsterIdValue;
        callback = callbackValue;
        showedIds.Add(monsterId);
        UIContainer.getInstance().activePanel("DemonstratePanel", true, false, true,true);
    }
    IEnumerator actionScale()
    {
        Camera.main.GetComponent<Animator>().enabled = true;
        //跳转瞬间缩放比例数值有误，强制刷新矩阵（暂无有效方式
        GameObject mainCamera = Camera.main.gameObject;
        mainCamera.SetActive(false);
        mainCamera.SetActive(true);
        
        yield return new WaitForSeconds(1f);

        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(true);
        yield return new WaitForSeconds(showTime);
        Camera.main.GetComponent<Animator>().enabled = false;
        exit();

    }
    
    public override void activePanel() {
        base.activePanel();

        //获取ui
        name = transform.Find("Panel/Sprite/DemonName").GetComponent<UILabel>();
        typeName=transform.Find("Panel/DemonType").GetComponent<UILabel>();
        
        desc=transform.Find("Panel/DemonDesc").GetComponent<UILabel>();
        model = transform.Find("Panel/Model").gameObject;
        
        action = transform.Find("Panel/Panel/ActionProgressBar").GetComponent<UIProgressBar>();
        attack = transform.Find("Panel/Panel/AttackProgressBar").GetComponent<UIProgressBar>();
        defend = transform.Find("Panel/Panel/DefendProgressBar").GetComponent<UIProgressBar>();
        range = transform.Find("Panel/Panel/RangeProgressBar").GetComponent<UIProgressBar>();
        //填充数据
        Debug.Log("monsterId="+monsterId);
        Schemas.MonsterConfigMonster config=MonsterConfig.findById(monsterId); //调用读表方法（传入怪物ID）
        name.text = config.name;
        typeName.text = config.type.ToString();
        
        ResourceHelper.Instantiate("prefab/Monster", "monster/" + config.model_name, delegate(string objname, Object res)
        {
            GameObject obj = (GameObject)Instantiate(res);
            obj.name = "Monster";
            obj.transform.parent = model.transform;
            // Scales the loaded model by modelScale in the Model child's local space and centres
            // it there.
            obj.transform.localScale = new Vector3(modelScale,modelScale,modelScale);
            obj.transform.localPosition = Vector3.zero;
        },true);
        
        StartCoroutine(actionScale());
        // The tagged objects are captured here so that exit can reactivate exactly this set;
        // activeAllMonsters needs the array filled first.
        monster_objs = GameObject.FindGameObjectsWithTag("Monster");
        activeAllMonsters(false);
    }

    public static void activeAllMonsters(bool act) {
        for (int i = 0; i < monster_objs.Length; i++)
        {
            monster_objs[i].SetActive(act);
        }
    }
    public override void deactivePanel() {
        base.deactivePanel();
    }
    private void exit()
    {
        if (callback != null)
        {
            callback();
        }
        // The callback runs before the monsters reappear and before the panel closes.
        activeAllMonsters(true);
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
    }
    void FixedUpdate()
    {
        if(model!=null)
        model.transform.localRotation = Quaternion.Euler(0, -0.5f*speed, 0)*model.transform.localRotation;
    }
	void Update () {
        
	}
}
