/*
 * Maps a 1-based cat number to its sprite atlas, with eight cats per atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using gamesys;

public class CatAtlasList : MonoBehaviour {
	private const int AtlasInCatNum = 8;
    public UIAtlas shopAtlas;
    public UISprite normalSprite;
    public UIAtlas animetionAtlas;

    public List<UIAtlas> catAtlasList = new List<UIAtlas>();

    public UIAtlas GetAtlas(int catNo)
    {
        if (catAtlasList == null || catAtlasList.Count <= 0)
        {
            return null;
        }else{
        // Example: cat 9 becomes 8, and 8 / 8 = 1, giving the second atlas; cats 1–8 all give
        // index 0.
        catNo--;
        catNo/=AtlasInCatNum;
        // Indices outside the list fall back to the first atlas instead of throwing.
        if(catNo<0 || catNo>=catAtlasList.Count)
        {
            return catAtlasList[0];
        }
        return catAtlasList[catNo];
		}
    }
}
