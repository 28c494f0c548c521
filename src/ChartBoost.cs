/*
 * Initialises the Chartboost SDK with an app ID and signature on Start and shows the "Default"
 * interstitial. It shows it again each time Escape is released.
 */
using System;
using UnityEngine;

[Serializable]
public class ChartBoost : MonoBehaviour
{
    public ChartBoost() {}
    public virtual void Start()
    {
        Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
        Chartboost.CBBinding.showInterstitial("Default");
    }
    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Chartboost.CBBinding.showInterstitial("Default");
        }
    }
    public virtual void Main()
    {
    }
}
