/*
 * Plain record for saved progress and settings: gold, sound and music toggles, unlocked careers
 * and the id lists for items and equipment. A new record starts with zero gold and sound and music
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData {
    public string key;
    public int gold;
    public bool sound;
    public bool music;
    public int open_careers;
    public float version = 0.001f;
    public string code = string.Empty;

    public List<string> items = new List<string>();
    public List<string> equips = new List<string>();

    public GameData() 
    {
        gold = 0;
        sound = true;
        music = true;
        items.Clear();
        equips.Clear();
	}
}
