using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the items left in this object's Text.
/// </summary>
public class UI_Item : MonoBehaviour
{
    public static UI_Item instance;

    void Awake(){
        instance = this;
    }

    void Start(){
        UpdateItem();
    }

    public void UpdateItem(){
        GetComponent<Text>().text = DataScript.Instance.GetItem() + "";
    }
}
