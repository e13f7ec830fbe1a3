/*
 * Fills the URL and cache-size fields of the WelcomeBackApi on the same object from the build
 * settings and the current language, then calls Init. The fields have to be set first, because
 * Init rejects empty URLs and filters cached images by the cache size.
 */
using UnityEngine;

[RequireComponent(typeof(WelcomeBackApi))]
public class WelcomeBackBinding : MonoBehaviour
{
    void Start ()
    {
        WelcomeBackApi api = GetComponent<WelcomeBackApi>();
        if (api == null)
        {
            Debug.LogError("WelcomeBackBinding: Requires WelcomeBackApi");
            return;
        }

        // set the url to the appropriate language version 
        string language = Localize.Instance.CurrentLanguage;
        // Keeps the text after the first '-' in lowercase, so 'en-US' gives 'us'; with no '-',
        // IndexOf returns -1 and the whole name is kept. A URL without '_en.json' leaves the
        // localized URL equal to the default one.
        language = language.Substring(language.IndexOf('-') + 1).ToLower();
        api.manifestUrlLocalized = BuildConfiguration.Instance.settings.welcomeBackManifestUrl
            .Replace("_en.json", "_" + language + ".json");
        
        api.manifestUrl = BuildConfiguration.Instance.settings.welcomeBackManifestUrl;
        api.bannersUrl = BuildConfiguration.Instance.settings.welcomeBackBannersUrl;
        api.cacheBannerWidth = 560;
        api.cacheBannerHeight = 170;
        api.Init();
    }
}
