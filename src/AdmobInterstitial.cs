/*
 * Loads and shows an interstitial ad through an Android Java plugin object. Awake creates the
 * plugin and asks it to load an ad. Update then polls it each frame until the ad is ready, shows
 * it, and clears the static bol_ flag.
 */
using System;
using UnityEngine;

[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
    [NonSerialized]
    private static AdmobInterstitial s_Controller;
    [NonSerialized]
    private static AndroidJavaObject jo;
    [NonSerialized]
    private static int iTime;
    public AdmobInterstitial() {}
    [NonSerialized]
    public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    [NonSerialized]
    public static bool bol_ = true;
    public virtual void Awake()
    {
        // A nonzero "Ads" preference skips setup. The same check comes first in Update, so jo is
        // never called in that case.
        if (bol_ && PlayerPrefs.GetInt("Ads", 0) == 0)
        {
            s_Controller = this;
            jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
            jo.Call("playintads", InterUnit_Id);
        }
    }
    public virtual void Update()
    {
        if (PlayerPrefs.GetInt("Ads", 0) == 0 && jo.Call<bool>("isInterstitialLoaded") && bol_)
        {
            // While bol_ stays false, Update will not show the ad again and a later Awake will not
            // load another.
            bol_ = false;
            jo.Call("displayInterstitial");
        }
    }
}
