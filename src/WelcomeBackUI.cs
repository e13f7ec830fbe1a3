/*
 * Builds the welcome-back dialog. On Start it joins the dialog stack, darkens the background,
 * fills the hint view with the next news item or a local tip, and fills the banner view when a
 * banner's image is cached, logging an impression and click tracking for each. OnDestroy reverses
 * the stack and darkening steps.
 */
using UnityEngine;

public class WelcomeBackUI : MonoBehaviour
{
    public WelcomeBackUIHints hint;
    public WelcomeBackUIItem banner;
    public Material hintMaterial;
    public Material newsMaterial;

    // The banner's picture and the material copy that shows it belong to this dialog alone.
    Texture2D bannerImage;
    Material bannerMaterial;

    /// <summary>
    /// Undoes the push and darkening done in Start, and frees the banner's picture.
    /// </summary>
    void OnDestroy ()
    {
        DialogStack.instance.Pop(this.gameObject);
        
        GameGrid.Instance.darkenBackground.Hide(gameObject);
        Destroy(bannerMaterial);
        Destroy(bannerImage);
    }
    
    protected virtual void Start()
    {
        DialogStack.instance.Push(this.gameObject);
        
        GameGrid.Instance.darkenBackground.Show(gameObject);
        
        WelcomeBackApi api = WelcomeBackApi.Instance;
        
        // setup the hint view
        if (hint != null)
        {
            // Fetching the item counts a view and advances the news rotation, so each opening of
            // the dialog uses one.
            WelcomeBackApi.News newsItem = (api == null) ? null : WelcomeBackApi.Instance.GetNews();
            if (newsItem != null)
            {
                hint.textMesh.maxLines = 3;
                hint.SetContent(newsItem.title, newsItem.content);
                hint.SetImage(newsMaterial);
                KontagentApi.Instance.TrackCustomEvent("impression", new KontagentApi.CustomEventParams()
                {
                    subtype1 = "welcome_news", subtype2 = newsItem.id
                });
                if (PhantasmBinding.IsAvailable) { PhantasmBinding.TrackAdImpression("welcome_news", newsItem.id); } 
                // This handler only adds click tracking; opening the link is done by the handler
                // that WelcomeBackUIItem subscribes.
                hint.button.buttonPressed += delegate(DelegateButton button) 
                {
                    KontagentApi.Instance.TrackThirdPartyCommunicationClick("partner", new KontagentApi.ThirdPartyCommunicationClickParams()
                    {
                        subtype1 = "welcome_news", subtype2 = newsItem.id
                    });
                    if (PhantasmBinding.IsAvailable) { PhantasmBinding.TrackAdClick("welcome_news", newsItem.id); }
                };
                hint.link = newsItem.link;

                // An empty link hides the button entirely.
                if (string.IsNullOrEmpty(newsItem.link))
                {
                    hint.button.gameObject.SetActive(false);
                }
            }
            else
            {
                // Fallback when the API is missing or no news item is valid: a local tip with its
                // own material and a hidden button.
                hint.SetHintContent();
                hint.SetImage(hintMaterial);
                hint.button.SetVisibility(false);
            }
        } 
        
        // setup the banner view
        if (banner != null && api != null)
        {
            int width = api.cacheBannerWidth;
            int height = api.cacheBannerHeight;
            WelcomeBackApi.Banner bannerItem = api.GetBanner(width, height);
            // The banner and its cached bytes are both required; without them the banner view is
            // left as it is.
            byte[] bannerImageData = (bannerItem == null) ? null : api.GetBannerImageData(bannerItem, width, height);

            if (bannerImageData != null)
            {
                // LoadImage replaces the 1x1 placeholder size with the image's own dimensions.
                bannerImage = new Texture2D(1, 1);
                bannerImage.LoadImage(bannerImageData);
                
                banner.SetContent(bannerItem.title, string.Empty);
                banner.SetImage(bannerImage);
                // SetImage has just swapped in a new material copy, so this captures that copy
                // rather than the prefab's material.
                bannerMaterial = banner.imageMesh.GetComponent<Renderer>().sharedMaterial;

                if (string.IsNullOrEmpty(bannerItem.link))
                {
                    banner.button.gameObject.SetActive(false);
                }
                
                banner.link = bannerItem.link;
                
                KontagentApi.Instance.TrackCustomEvent("impression", new KontagentApi.CustomEventParams()
                {
                    subtype1 = "welcome_banner", subtype2 = bannerItem.id
                });
                if (PhantasmBinding.IsAvailable) { PhantasmBinding.TrackAdImpression("welcome_banner", bannerItem.id); }
                banner.button.buttonPressed += delegate(DelegateButton button) 
                {
                    KontagentApi.Instance.TrackThirdPartyCommunicationClick("partner", new KontagentApi.ThirdPartyCommunicationClickParams()
                    {
                        subtype1 = "welcome_banner", subtype2 = bannerItem.id
                    });
                    if (PhantasmBinding.IsAvailable) { PhantasmBinding.TrackAdClick("welcome_banner", bannerItem.id); }
                };
            }
        } 
    }
}
