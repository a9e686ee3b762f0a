// Plain stand-in for the ad service's component: Awake makes it the instance, and AdMob_Unity
// prints that an ad was shown instead of showing one.
using UnityEngine;

public class ads_code : MonoBehaviour
{
    public static ads_code instance;

    void Awake() => instance = this;

    public void AdMob_Unity() => Debug.Log("ad shown");
}
