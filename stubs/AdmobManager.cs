// Stand-in for the ad service (AdmobManager), not the ad network: no reward video is ever loaded,
// and showing one grants nothing.
using UnityEngine;

public class AdmobManager
{
    public static AdmobManager Instance = new AdmobManager();

    public int MODE_TRY_CHAR = 1;
    public int currentRewardVideoMode;

    public virtual bool HasLoadVideo(){
        return false;
    }

    public void ShowRewardVideo(){
        Debug.Log("AdmobManager stand-in: no ad network, no reward video shown, nothing granted");
    }
}
