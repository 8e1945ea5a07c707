/*
 * Routes NGUI clicks to ShopPanel.instance by the clicked GameObject's name: PanelA enters, PanelB
 * and CloseButton quit, Flag1–Flag3 pick tabs 0–2, and SwitchTitle swaps the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopPanelAction : MonoBehaviour {
	
	private static Dictionary<string, int> ids = new Dictionary<string, int>();
	
	void Start () {
	}
	
	void Update () {
	}

	void OnClick () {
		switch (transform.name) {
		case "PanelA": {
			ShopPanel.instance.enter();
		}
			break;
		case "PanelB": {
			ShopPanel.instance.quit();
		}
			break;
		case "Flag1": {
			ShopPanel.instance.selectPage(0);
		}
			break;
		case "Flag2": {
			ShopPanel.instance.selectPage(1);
		}
			break;
		case "Flag3": {
			ShopPanel.instance.selectPage(2);
		}
			break;
		case "SwitchTitle": {
			ShopPanel.instance.changeModel();
		}
			break;
		case "CloseButton": {
			ShopPanel.instance.quit();
		}
			break;
		default: {
			// Cells named ItemNN map back to index NN − 1, e.g. Item03 → 2, and are selected and
			// entered in one click.
			if (transform.name.StartsWith("Item")) {
				int no = int.Parse(transform.name.Substring(4));
				ShopPanel.instance.index = no - 1;
				ShopPanel.instance.updateShopItemSelected();
				ShopPanel.instance.enter();
			}
		}
			break;
		}
	}
}
