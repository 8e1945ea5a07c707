/*
 * Keeps a UIInput's text a whole number from 1 to 100 on every change: text that does not parse
 * becomes 1, "-3" becomes 1 and "250" becomes 100.
 */
using UnityEngine;

public class ShopBuyCountPanelChecker: MonoBehaviour
{
    public ShopBuyCountPanelChecker()
    {

    }

    // Use this for initialization
    void Start()
    {
        UIInput input = this.GetComponent<UIInput>();
        input.onChange.Add(new EventDelegate(new EventDelegate.Callback(OnChangeCallback)));
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnChangeCallback()
    {
        UIInput input = this.GetComponent<UIInput>();
        int inputValue;
        if(!int.TryParse(input.value, out inputValue))
        {
            inputValue = 1;
        }
        if(inputValue <= 0)
        {
            inputValue = 1;
        }
        else if(inputValue > 100)
        {
            inputValue = 100;
        }
        input.value = inputValue.ToString();
    }
}
