/*
 * Holds one card's grid position, name, cost, income, growth, text, category, keyword and an
 * ability callback. It also has two shared tables, each with four entries, the same count as
 * CardType.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class HexCard : MonoBehaviour
{
    /// <summary>
    /// GameManager sorts floating texts by x+y and places them with CardManager.CoordToWorld(x, y).
    /// </summary>
    public int x;
    public int y;
    public string cardName = "Production Line";
    public int cost = 5;
    public List<HexCard> neighbours;
    public int income;
    public int growth;
    public string cardText;
    public CardType cardType;
    public Action<HexCard> cardAbility;
    /// <summary>
    /// Rich-text quad tags that draw an inline image; the tags differ only in their material index.
    /// </summary>
    public static string[] cardSymbols = {
    	" <quad material=1 size=80 x=0 y=0 width=1 height=2 /> ",
    	" <quad material=2 size=80 x=0 y=0 width=1 height=2 /> ",
    	" <quad material=3 size=80 x=0 y=0 width=1 height=2 /> ",
    	" <quad material=4 size=80 x=0 y=0 width=1 height=2 /> "};
   	public static Color32[] cardColors = {
   		new Color32(247, 148, 29, 255),
   		new Color32(29, 91, 247, 255),
   		new Color32(151, 33, 33, 255),
   		new Color32(4, 140, 39, 255)
   	};
   	public string keyword;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
