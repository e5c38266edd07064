using UnityEngine;

/// <summary>
/// The saved progress, kept in PlayerPrefs: coins, the chosen character, the player's health and
/// the items left.
/// </summary>
public class DataScript : MonoBehaviour
{
    public static DataScript Instance;
    public static int coin;

    public int defaultHealth = 5;

    void Awake(){
        Instance = this;
        coin = PlayerPrefs.GetInt("coin");
    }

    public int GetCurrentId(){
        return PlayerPrefs.GetInt("currentId");
    }

    public void SetCurrentId(int id){
        PlayerPrefs.SetInt("currentId", id);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pays the price and saves the balance. The caller checks that the coins suffice.
    /// </summary>
    public void BuyCharacter(int price){
        coin -= price;
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.Save();
    }

    public int GetCurrentHealth(){
        return PlayerPrefs.GetInt("health", defaultHealth);
    }

    public int GetItem(){
        return PlayerPrefs.GetInt("item");
    }

    public void UseItem(){
        PlayerPrefs.SetInt("item", GetItem() - 1);
        PlayerPrefs.Save();
    }
}
