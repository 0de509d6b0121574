/*
 * Level data: name, build index, image and url. Completion is read from PlayerPrefs under
 * levelName, where Config.SaveCurrentLevel writes 1. Ownership is worked out from the build index
 * and the purchase flags.
 */
using UnityEngine;

public class Level : MonoBehaviour {
    public Sprite image;
    public string levelName;    
    public int buildIndex;
    public string url;

    public bool IsLevelFinished
    {
        get
        {
            return (PlayerPrefs.GetInt(levelName) == 1);
        }
    }

    public bool IsLevelBought
    {
        get
        {
            // Indices below 10, and 19 or above, are free. Indices 10 to 12, 13 to 15 and 16 to 18
            // each need their bonus pack or the VIP pack stored as 1 under the product id; for
            // example, index 14 checks pack 2.
            if (buildIndex < 10)
                return true;
            if(buildIndex >= 10 && buildIndex < 13)
            {
                return (PlayerPrefs.GetInt(Purchaser.UnlockBonusPack1.ProductId) == 1 ||
                        PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1);
            }
            if (buildIndex >= 13 && buildIndex < 16)
            {
                return (PlayerPrefs.GetInt(Purchaser.UnlockBonusPack2.ProductId) == 1 ||
                        PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1);
            }
            if (buildIndex >= 16 && buildIndex < 19)
            {
                return (PlayerPrefs.GetInt(Purchaser.UnlockBonusPack3.ProductId) == 1 ||
                        PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1);
            }
            return true;
        }
    }

}
