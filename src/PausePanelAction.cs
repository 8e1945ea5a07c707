/*
 * Handles clicks on the pause menu rows. A row named Option01 to Option06 selects index 0 to 5 and
 * highlights it, then action confirms that choice 0.05 s later.
 */
using UnityEngine;

public class PausePanelAction : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void action()
    {
        PausePanel.instance.confirm();
    }
    void OnClick()
    {
        switch (transform.name)
        {
            case "Option01":
                PausePanel.instance.option_index = 0;
                PausePanel.instance.updateOption();
                break;
            case "Option02":
                PausePanel.instance.option_index = 1;
                PausePanel.instance.updateOption();
                break;
            case "Option03":
                PausePanel.instance.option_index = 2;
                PausePanel.instance.updateOption();
                break;
            case "Option04":
                PausePanel.instance.option_index = 3;
                PausePanel.instance.updateOption();
                break;
            case "Option05":
                PausePanel.instance.option_index = 4;
                PausePanel.instance.updateOption();
                break;
            case "Option06":
                PausePanel.instance.option_index = 5;
                PausePanel.instance.updateOption();
                break;
        }
        // The confirm is scheduled for any clicked name, so an object with another name confirms
        // whatever index was already selected.
        Invoke("action", 0.05f);
    }
}
