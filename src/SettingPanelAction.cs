/*
 * Routes clicks by the clicked object's name: CloseButton closes the setting panel without saving,
 * ConfirmButton saves, and other names do nothing.
 */
using UnityEngine;

public class SettingPanelAction : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        switch (transform.name)
        {
            case "CloseButton":
                SettingPanel.instance.close();
                break;
            case "ConfirmButton":
                SettingPanel.instance.confirm();
                break;
        }
    }
}
