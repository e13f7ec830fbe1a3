/*
 * Keeps a list of news items and banners parsed from a JSON manifest. It persists the manifest,
 * both expiry dates, the rotation positions and per-item view counts in PlayerPrefs, and it caches
 * banner images as files under the temporary cache path. Init sets the singleton, restores the
 * saved dates and cached manifest, then downloads a fresh manifest through a coroutine once the
 * manifest expiry has passed; OnApplicationPause repeats that check on resume. A downloaded
 * manifest goes through UpdateManifestFromString into UpdateBanners and UpdateNews, which rebuild
 * the lists and start image downloads. GetNews and GetBanner walk those lists round-robin from a
 * saved index, and ShouldShow gates the dialog on an 18-hour timer.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using LitJson;

/// Downloads and provides access to the "welcome back" content manifest
/// and banner images. This class must be bound to a MonoBehaviour (see 
/// WelcomeBackBinding.cs) to function.
/// 
/// At initialization the manifest is updated if it is expired.
/// 
/// GetNews() and GetBanner() will return the next newsfeed event or banner:
/// 
///     WelcomeBackApi.News news = WelcomeBackApi.Instance.GetNews();
///     if (news != null) {
///          name = news.title;
///     }
/// 
/// Banners returned by GetBanner() must be checked against the correct image
/// dimensions, and the returned image or data inspected to ensure that the
/// image isn't null or empty:
/// 
///     byte[] image = null;
///     WelcomeBackApi.Banner banner = WelcomeBackApi.Instance.GetBanner(375, 313);
///     if (banner != null) {
///          image = WelcomeBackApi.Instance.GetBannerImageData(banner, 375, 313);
///     }
///     
/// The Welcome Back screen will show at most once every 18 hours.
/// 
public class WelcomeBackApi : MonoBehaviour
{
    private const string prefManifest = "WelcomeBack_Manifest";
    private const string prefManifestExpiry = "WelcomeBack_ManifestExpiry";
    private const string prefNextBanner = "WelcomeBack_NextBanner";
    private const string prefNextNews = "WelcomeBack_NextNews";
    /// <summary>
    /// A prefix, not a full key: the item id is appended, so items that share an id also share one
    /// view counter.
    /// </summary>
    private const string prefItemViewCount = "WelcomeBack_ItemViewCount_";
    private const string prefShowExpiry = "WelcomeBack_ShowExpiry";

    /// <summary>
    /// In-memory copies of the two persisted dates. The properties below write through to
    /// PlayerPrefs, while direct field assignments, as in Init and the download-failure path,
    /// change only the current run.
    /// </summary>
    private DateTime manifestExpiryDate;
    private DateTime showExpiryDate;
    
    /// <summary>
    /// Set only by an Init that passes its guards; null before that, so callers of Instance have to
    /// check it.
    /// </summary>
    private static WelcomeBackApi s_instance;

    private List<Banner> banners = new List<Banner>(); 
    private List<News> news = new List<News>();

    /// <summary>
    /// The order matters because each Log helper compares with &gt;=: Trace enables all three
    /// outputs, Silent enables none.
    /// </summary>
    public enum LogLevel
    {
        Silent,
        Error,
        Warning,
        Trace
    }
    
    /// <summary>
    /// Requested first by UpdateManifest; when that download errors, WaitForManifest falls back to
    /// manifestUrl.
    /// </summary>
    public string manifestUrlLocalized;
    public string manifestUrl;
    /// <summary>
    /// Joined to each image src by plain string concatenation, so any separator has to be part of
    /// this value or of the src.
    /// </summary>
    public string bannersUrl;
    /// <summary>
    /// Only manifest images of exactly this width and height are kept and downloaded; other sizes
    /// are dropped while parsing.
    /// </summary>
    public int cacheBannerWidth;
    public int cacheBannerHeight;
    public LogLevel logLevel = LogLevel.Warning;
    /// <summary>
    /// Debug switches: ignoreConditions makes every item valid whatever its dates and views, and
    /// the two expiry flags make Init treat the stored dates as absent.
    /// </summary>
    public bool ignoreConditions;
    public bool ignoreManifestExpiry;
    public bool ignoreShowExpiry;

    /// <summary>
    /// The setter stores the value as text via ToString, which Init parses back with
    /// DateTime.TryParse; an unparseable stored value is treated as missing.
    /// </summary>
    public DateTime ManifestExpiryDate
    {
        get { return manifestExpiryDate; }
        set {
            manifestExpiryDate = value;
            PlayerPrefs.SetString(prefManifestExpiry, value.ToString());
        }
    }

    public DateTime ShowExpiryDate
    {
        get { return showExpiryDate; }
        set {
            showExpiryDate = value;
            PlayerPrefs.SetString(prefShowExpiry, value.ToString());
        }
    }

    public static WelcomeBackApi Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// Scheduling fields shared by news and banners. start defaults to DateTime.MinValue and end to
    /// MaxValue, so an item with neither is always in range; a maxViews of zero or below means no
    /// view limit.
    /// </summary>
    public abstract class ManifestItem
    {
        public string id;
        public DateTime start;
        public DateTime end = DateTime.MaxValue;
        public int maxViews = -1;
    }  

    public class Banner : ManifestItem
    {
        public string title;
        public string link;
        /// <summary>
        /// Holds only images matching the cache dimensions. A banner left with none is still
        /// listed, but GetBanner never returns it.
        /// </summary>
        public List<BannerImage> images = new List<BannerImage>();
    }   

    public class BannerImage
    {
        public int width;
        public int height;
        /// <summary>
        /// Path relative to bannersUrl; it also names the cache file once each '/' becomes '_'.
        /// </summary>
        public string src;
    }

    public class News : ManifestItem
    {
        public string title;
        public string content;
        public string link;
    }   

    // Expects a scene containing a "WelcomeBackApi" object with this script attached
    public void Init()
    {
        // Each guard returns before s_instance is set, so a failed Init can be called again once
        // the fields are filled; this first check blocks a second instance.
        if (s_instance != null)
        {
            LogError("WelcomeBackApi: Init called but instance already set; possibly called twice?");
            return;
        }

        if (string.IsNullOrEmpty(manifestUrl))
        {
            LogError("WelcomeBackApi: Init called but no manifestUrl set");
            return;
        }

        if (string.IsNullOrEmpty(bannersUrl))
        {
            LogError("WelcomeBackApi: Init called but no bannersUrl set");
            return;
        }

        s_instance = this;
        // Keeps the object alive across scene loads, so the download coroutines running on it are
        // not stopped by a scene change.
        DontDestroyOnLoad(gameObject);

        // A missing, unparseable or ignored date falls back to midnight today, which is already
        // past at any later time of day, so the dialog and the download both become due at once.
        if (ignoreShowExpiry || !PlayerPrefs.HasKey(prefShowExpiry) || !DateTime.TryParse(PlayerPrefs.GetString(prefShowExpiry), out showExpiryDate))
        {
            LogWarning("WelcomeBackApi: No expiry date for show, will show immediately");
            showExpiryDate = DateTime.Today;
        }

        if (ignoreManifestExpiry || !PlayerPrefs.HasKey(prefManifestExpiry) || !DateTime.TryParse(PlayerPrefs.GetString(prefManifestExpiry), out manifestExpiryDate))
        {
            LogWarning("WelcomeBackApi: No expiry date for manifest, will download immediately");
            manifestExpiryDate = DateTime.Today;
        }

        // try to load a cached manifest, and update from its content
        // even if it's expired. This means that we have content available
        // while we check for a new manifest
        if (PlayerPrefs.HasKey(prefManifest))
        {
            // updateExpiry is false here: the cached copy refreshes the lists but must not push
            // the manifest expiry forward again.
            UpdateManifestFromString(PlayerPrefs.GetString(prefManifest), false);
        }

        if (DateTime.Now > manifestExpiryDate)
        {
            UpdateManifest();
        }
        else
        {
            LogTrace("WelcomeBackApi: Manifest expires at " + manifestExpiryDate);
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Runs only on resume, not on pause, so an app that was in the background checks again
        // whether the manifest has expired.
        if (!pause)
        {
            if (DateTime.Now > manifestExpiryDate)
            {
                UpdateManifest();
            }
        }
    }

    public bool ShouldShow()
    {
        // Calling this consumes the show. A true result moves the persisted expiry 18 hours ahead,
        // so a second call inside that window returns false; a call at 09:00 stores 03:00 the next
        // day.
        if (DateTime.Now > showExpiryDate)
        {
            LogTrace("WelcomeBackApi: Show expired at " + showExpiryDate);
            ShowExpiryDate = DateTime.Now.AddHours(18);
            LogTrace("WelcomeBackApi: Scheduling next show for " + showExpiryDate);
            return true;
        }
        else
        {
            LogTrace("WelcomeBackApi: Show expires at " + showExpiryDate + ", not showing welcome back dialog.");
            return false;
        }
    }

    [CUDLR.Command("show welcome back", "makes the welcome back reappear at the moment to enter again to a map", true)]
    static public void CUDLR_ShowWelcomeBack()
    {
        // Puts the expiry 18 hours in the past, so the next ShouldShow, in this run or after a
        // restart, returns true.
        Instance.ShowExpiryDate = DateTime.Now.AddHours(-18);

        Debug.Log("welcome back dialog is going to reappear if you relaunch the game.");
    }

    // Returns the next valid news item. The coresponding view count preference is
    // incremented and the next news preference is updated.

    public News GetNews()
    {
        // Round-robin from the saved index. Each item is visited at most once, and the position
        // after the returned item is stored; that stored value can equal Count, which the wrap
        // below resets. Example: three items, saved index 2, item 2 expired and item 0 valid: the
        // loop wraps to 0, returns item 0 and stores 1.
        if (news.Count == 0)
        {
            return null;
        }

        int index = PlayerPrefs.GetInt(prefNextNews, 0);
        if (index >= news.Count)
        {
            index = 0;
        }

        int startIndex = index;

        do
        {
            News newsItem = news[index];
            if (IsValidManifestItem(newsItem))
            {
                // Returning an item counts as a view, so a limited item drops out once its count
                // reaches maxViews.
                IncrementViewCount(newsItem);
                PlayerPrefs.SetInt(prefNextNews, index + 1);
                return news[index];
            }

            index++;
            if (index >= news.Count)
            {
                index = 0;
            }
        } while (index != startIndex);

        // Reached only after a full cycle found no valid item.
        return null;
    }

    // Returns the next valid banner (based on the pref storing the last banner index)
    // that has a cached image with the requested dimensions. Returns null if no valid
    // banner is found.

    public Banner GetBanner(int width, int height)
    {
        LogTrace("WelcomeBackApi: GetBanner " + width + ", " + height);

        if (banners.Count == 0)
        {
            return null;
        }

        // Same rotation as GetNews, with one more rule: the matching image must already be on
        // disk. A valid banner whose image is not cached starts a download and is skipped, so it
        // can be returned on a later call once the file is written.
        int index = PlayerPrefs.GetInt(prefNextBanner, 0);
        if (index >= banners.Count)
        {
            index = 0;
        }

        int startIndex = index;

        do 
        {
            Banner banner = banners[index];
            if (IsValidManifestItem(banner))
            {
                BannerImage bannerImage = GetBannerImage(banner, width, height);

                if (bannerImage == null)
                {
                    LogWarning("WelcomeBackApi: Found valid banner but no image of suitable size");
                }
                else if (File.Exists(GetBannerImageCachePath(bannerImage)))
                {
                    // valid banner with image found and image is in the cache
                    LogTrace("WelcomeBackApi:    Returning " + bannerImage.src);
                    IncrementViewCount(banner);
                    PlayerPrefs.SetInt(prefNextBanner, index + 1);
                    return banners[index];
                }
                else
                {
                    LogWarning("WelcomeBackApi: Found valid banner but image is not cached");
                    // The download runs in the background; this call moves on to the next banner
                    // without waiting.
                    CacheBannerImage(bannerImage);
                }
            }

            // next banner
            index++;
            if (index >= banners.Count)
            {
                index = 0;
            }
        } while (index != startIndex);

        LogWarning("WelcomeBackApi: No banners available");
        return null;
    }

    private BannerImage GetBannerImage(Banner banner, int width, int height)
    {
        // Needs an exact width and height match; the first match in the list wins.
        foreach (BannerImage image in banner.images)
        {
            if (image.width == width && image.height == height)
            {
                return image;
            }
        }
        return null;
    }

    public byte[] GetBannerImageData(Banner banner, int width, int height)
    {
        BannerImage image = GetBannerImage(banner, width, height);
        if (image == null)
        {
            return null;
        }

        // Reads the bytes from disk on each call. An IOException while reading is logged and gives
        // null, as does a banner without an image of this size.
        string filePath = GetBannerImageCachePath(image);
        try
        {
            return File.ReadAllBytes(filePath);
        }
        catch (IOException _)
        {
            LogError("WelcomeBackApi: Error reading cached banner " + filePath);
        }
        return null;
    }

    // item can be a News or Banner item
    public bool IsValidManifestItem(ManifestItem item)
    {
        // Start and end are inclusive bounds. A limited item stays valid while its stored view
        // count is below maxViews: with maxViews 3 and a count of 3 the result is false, and a
        // maxViews of -1 or 0 skips the count check.
        if (ignoreConditions)
        {
            return true;
        }

        DateTime now = DateTime.Now;
        if (item.start > now)
        {
            return false;
        }
        
        if (item.end < now)
        {
            return false;
        }
        
        if (item.maxViews > 0)
        {
            string itemViewCountPref = prefItemViewCount + item.id;
            if (PlayerPrefs.GetInt(itemViewCountPref, 0) >= item.maxViews)
            {
                return false;
            }
        }
        
        return true;
    }
    
    public void IncrementViewCount(ManifestItem item)
    {
        // Unlimited items (maxViews of zero or below) are not counted at all.
        if (item.maxViews > 0)
        {
            string itemViewCountPref = prefItemViewCount + item.id;
            PlayerPrefs.SetInt(itemViewCountPref, PlayerPrefs.GetInt(itemViewCountPref, 0) + 1);
        }
    }
    
    /// <summary>
    /// Empties both lists and marks the manifest due now through the persisted property, so the
    /// next expiry check in Init or on resume downloads again. Stored view counts are kept.
    /// </summary>
    public void ClearManifest()
    {
        banners.Clear();
        news.Clear();
        ManifestExpiryDate = DateTime.Now;
        PlayerPrefs.DeleteKey(prefManifest);
        PlayerPrefs.DeleteKey(prefNextNews);
        PlayerPrefs.DeleteKey(prefNextBanner);
    }

    // download and parse the manifest file.
    // - fills in the banners and news lists
    // - updates the localized banners and news
    // - stores the manifest string in a pref
    // - sets the expiry date based on the check_interval property

    public void UpdateManifest()
    {
        // The guard checks manifestUrl, but the request goes to manifestUrlLocalized; the fallback
        // to manifestUrl happens in WaitForManifest. The request runs as a coroutine on this
        // object, so this method returns before the manifest arrives.
        if (string.IsNullOrEmpty(manifestUrl))
        {
            LogWarning("WelcomeScreenApi: Not updating manifest, no URL set");
            return;
        }
        
        LogTrace("WelcomeScreenApi: Updating manifest file from " + manifestUrlLocalized);
        
        WWW www = new WWW(manifestUrlLocalized);
        StartCoroutine(WaitForManifest(www, true));
    }

    // Wait for the manifest WWW request to complete. Try the localized
    // version first; if that fails (file doesn't exist) then download
    // the default version.

    private IEnumerator WaitForManifest(WWW www, bool isLocalized)
    {
        // A failed localized download starts a second coroutine for the default URL. A failed
        // default download moves the in-memory expiry one hour on from its old value, not from
        // now: with an expiry of midnight and a failure at 15:00, the new expiry is 01:00, still
        // past, so the next resume tries again.
        yield return www;
        
        if (www.error != null)
        {
            if (isLocalized)
            {
                LogTrace("WelcomeScreenApi: Error downloading localized manifest, trying non-localized now.");
                www = new WWW(manifestUrl);
                StartCoroutine(WaitForManifest(www, false));
            }
            else
            {
                LogError("WelcomeScreenApi: Error downloading manifest: " + www.error);
                manifestExpiryDate = manifestExpiryDate.AddHours(1f);
            }
        }
        else
        {
            LogTrace("WelcomeScreenApi: Downloaded new manifest");
            UpdateManifestFromString(www.text, true);
        } 
    }

    // Updates all aspects of the the API from a manifest string.
    //
    // Any missing or invalid manifest entries in list of banners, images or newsfeeds
    // is skipped, but does not fail the entire update.

    private void UpdateManifestFromString(string manifestJson, bool updateExpiry)
    {
        // Reads the 'banner' and 'news' lists and a numeric 'check_interval' in seconds. A missing
        // list key leaves the previous list as it was. The interval, which may arrive as a double
        // or a long, is applied only to a fresh download. Any text that parses to a JSON object is
        // saved for the next launch, even when all of its entries were rejected.
        Dictionary<string, object> manifest = Json.Deserialize(manifestJson) as Dictionary<string, object>;
        if (manifest == null)
        {
            LogError("Manifest is not a JSON object");
            return;
        }

        object bannersObj;
        if (manifest.TryGetValue("banner", out bannersObj))
        {
            UpdateBanners(bannersObj as List<object>);
        }

        object newsObj;
        if (manifest.TryGetValue("news", out newsObj))
        {
            UpdateNews(newsObj as List<object>);
        }

        object checkIntervalObj;
        if (updateExpiry && manifest.TryGetValue("check_interval", out checkIntervalObj))
        {
            if (checkIntervalObj is double)
            {
                UpdateCheckInterval((double)checkIntervalObj);
            }
            else if (checkIntervalObj is long)
            {
                UpdateCheckInterval((long)checkIntervalObj);
            }
        }
        
        // store the manifest for next launch
        PlayerPrefs.SetString(prefManifest, manifestJson);
    }

    /// <summary>
    /// Rebuilds the list from scratch. A banner is dropped when id, title or link is missing or not
    /// a string, or when start, end or maxviews is present but fails to parse; a problem in its
    /// images drops only those images.
    /// </summary>
    private void UpdateBanners(List<object> bannersList)
    {
        banners.Clear();
        LogTrace("WelcomeScreenApi: Adding " + bannersList.Count + " banners");

        foreach (object bannerObj in bannersList)
        {
            if (!(bannerObj is Dictionary<string, object>))
            {
                LogError("WelcomeScreenApi: Invalid banner object");
                continue;
            }

            Dictionary<string, object> bannerDict = (Dictionary<string, object>)bannerObj;
            bool hasError = false;
            Banner banner = new Banner();
            ParseItemDict(bannerDict, banner, ref hasError);
            banner.title = GetString(bannerDict, "title", ref hasError);
            banner.link = GetString(bannerDict, "link", ref hasError);

            // get the list of images - any images not in the cache dimensions are ignored
            object imagesObj;
            if (bannerDict.TryGetValue("images", out imagesObj))
            {
                UpdateBannerImages(banner, imagesObj as List<object>);
            }
            
            if (!hasError)
            {
                banners.Add(banner);
            }
        }
    } 

    private void UpdateBannerImages (Banner bannerItem, List<object> imagesList)
    {
        foreach (object imageObj in imagesList)
        {
            if (!(imageObj is Dictionary<string, object>))
            {
                LogError("WelcomeScreenApi: Invalid banner image object");
                continue;
            }

            Dictionary<string, object> imageDict = (Dictionary<string, object>)imageObj;
            bool hasError = false;

            // Width and height are compared before the error flag is looked at, so an image of
            // another size, or one lacking w or h (read as 0), is skipped without being stored.
            // With a cache size of 560x170, an entry of 1120x340 is ignored.
            int width = GetInt(imageDict, "w", ref hasError);
            int height = GetInt(imageDict, "h", ref hasError);
            if (width != cacheBannerWidth || height != cacheBannerHeight)
            {
                continue;
            }

            BannerImage image = new BannerImage();
            image.width = width;
            image.height = height;
            image.src = GetString(imageDict, "src", ref hasError);

            if (!hasError)
            {
                // Each kept image starts downloading at parse time, before any GetBanner call asks
                // for it.
                CacheBannerImage(image);
                bannerItem.images.Add(image);
            }
        }
    }

    private void UpdateNews(List<object> newsList)
    {
        // News items need id, title, content and link as strings. An empty string still passes,
        // and the dialog treats an empty link as having no link.
        news.Clear();
        LogTrace("WelcomeScreenApi: Adding " + newsList.Count + " news items");

        foreach (object newsObj in newsList)
        {
            if (!(newsObj is Dictionary<string, object>))
            {
                LogError("WelcomeScreenApi: Invalid news object");
                continue;
            }

            Dictionary<string, object> newsDict = (Dictionary<string, object>)newsObj;
            bool hasError = false;
            News newsItem = new News();
            ParseItemDict(newsDict, newsItem, ref hasError);
            newsItem.title = GetString(newsDict, "title", ref hasError);
            newsItem.content = GetString(newsDict, "content", ref hasError);
            newsItem.link = GetString(newsDict, "link", ref hasError);

            if (!hasError)
            {
                news.Add(newsItem);
            }
        }    
    }

    private void ParseItemDict(Dictionary<string, object> itemDict, ManifestItem item, ref bool hasError)
    {
        // id is required: its absence sets hasError and the item is dropped.
        item.id = GetString(itemDict, "id", ref hasError);
        
        // start, end and maxviews are optional, but a present value that fails to parse drops the
        // item. Absent values keep their defaults: started, never ending, any number of views.
        if (itemDict.ContainsKey("start"))
        {
            item.start = GetDate(itemDict, "start", ref hasError);
        }

        if (itemDict.ContainsKey("end"))
        {
            item.end = GetDate(itemDict, "end", ref hasError);
        }
        
        if (itemDict.ContainsKey("maxviews"))
        {
            item.maxViews = GetInt(itemDict, "maxviews", ref hasError);
        }
    }

    /// <summary>
    /// Adds the interval to whichever is later, the current expiry or now, and stores the result
    /// through the persisted property. Example: expiry already passed, now 12:00, interval 3600
    /// gives 13:00; with the expiry still at 14:00, the same interval gives 15:00.
    /// </summary>
    private void UpdateCheckInterval (double checkInterval)
    {
        if (manifestExpiryDate < DateTime.Now)
        {
            manifestExpiryDate = DateTime.Now;
        }
        ManifestExpiryDate = manifestExpiryDate.AddSeconds(checkInterval);
        LogTrace("WelcomeScreenApi: check interval is " + checkInterval + ", setting expiry date to " + manifestExpiryDate);
    }

    private string GetBannerImageCachePath(BannerImage image)
    {
        // Flattens the src into one file name in the temporary cache, so 'promo/a.png' becomes
        // 'banner_promo_a.png'. The 'banner_' prefix is also what EnsureFreeSpaceForBanner counts.
        return Path.Combine(Application.temporaryCachePath, "banner_" + image.src.Replace('/', '_'));
    }

    // Ensure that there is free space on disk for the banner.
    // A maximum of 5 cached banners is allowed; if there are
    // more than that then delete the oldest one.

    private void EnsureFreeSpaceForBanner(int length)
    {
        // Counts the files with the 'banner_' prefix and, at five or more, deletes the one with
        // the oldest write time. With five cached files, one is removed before the new one is
        // written, leaving five. Files with a write time later than now are never picked, and a
        // failed delete is only logged.
        if (string.IsNullOrEmpty(Application.temporaryCachePath))
        {
            return;
        }

        DateTime oldestTime = DateTime.Now;
        string oldestFile = null;
        int bannerCount = 0;

        foreach (string file in Directory.GetFiles(Application.temporaryCachePath))
        {
            if (Path.GetFileName(file).StartsWith("banner_"))
            {
                string fullPath = Path.Combine(Application.temporaryCachePath, file);
                DateTime writeTime = File.GetLastWriteTime(fullPath);
                if (writeTime < oldestTime)
                {
                    oldestTime = writeTime;
                    oldestFile = fullPath;
                }
                bannerCount++;
            }
        }

        if (bannerCount >= 5 && oldestFile != null)
        {
            try
            {
                File.Delete(oldestFile);
            }
            catch (IOException _)
            {
                LogWarning("Failed to delete cache file " + oldestFile);
            }
        }
    }

    private void CacheBannerImage(BannerImage image)
    {
        string cachePath = GetBannerImageCachePath(image);
        // An existing file is not downloaded again or refreshed.
        if (!File.Exists(cachePath))
        {
            LogTrace("WelcomeBackApi: Downloading banner image " + image.src);
            StartCoroutine(WaitForBannerImage(new WWW(bannersUrl + image.src), image));
        }
    }

    private IEnumerator WaitForBannerImage(WWW www, BannerImage image)
    {
        yield return www;
        
        if (www.error != null)
        {
            LogError("WelcomeBackApi: Error downloading banner image " + www.url + ": " + www.error);
        }
        else
        {
            string path = GetBannerImageCachePath(image);
            // Eviction runs before the write, so the new file is neither counted nor chosen as the
            // oldest.
            EnsureFreeSpaceForBanner(www.bytes.Length);
            try
            {
                using (Stream s = File.OpenWrite(path))
                {
                    s.Write(www.bytes, 0, www.bytes.Length);
                }
                LogTrace("WelcomeBackApi: Saved banner " + path);
            }
            catch (IOException _)
            {
                LogError("WelcomeBackApi: Error saving cached banner " + path);
            }
        }
    }

    private string GetString(Dictionary<string, object> dict, string key, ref bool hasError)
    {
        object value;
        // hasError is only ever set here, never cleared, so one bad field marks the whole item.
        // The empty string is returned so that the remaining fields can still be parsed.
        if (!dict.TryGetValue(key, out value) || !(value is string))
        {
            LogError("WelcomeBackApi: '" + key + "' is not defined or is not a valid string");
            hasError = true;
            return string.Empty;
        }
        
        return (string)value;
    }
    
    private int GetInt(Dictionary<string, object> dict, string key, ref bool hasError)
    {
        object value;
        // JSON numbers arrive as double or long. A double is truncated toward zero, so 2.9 becomes
        // 2; any other type, such as a numeric string, is an error.
        if (dict.TryGetValue(key, out value))
        {
            if (value is double)
            {
                return (int)((double)value);
            }
            else if (value is long)
            {
                return (int)((long)value);
            }
        }
        
        LogError("WelcomeBackApi: '" + key + "' is not defined or is not a valid number");
        hasError = true;
        return 0;
    }

    private DateTime GetDate(Dictionary<string, object> dict, string key, ref bool hasError)
    {
        // When the value is missing, GetString flags the error and TryParse of the empty string
        // also fails, so two errors are logged; both callers then drop the item, so the returned
        // Now is not kept.
        string value = GetString(dict, key, ref hasError);

        DateTime date;
        if (!DateTime.TryParse(value, out date))
        {
            LogError("WelcomeBackApi: '" + key + "' is not a valid date");
            hasError = true;
            return DateTime.Now;
        }

        return date;
    }

    private void LogTrace (object s)
    {
        if (logLevel >= LogLevel.Trace)
        {
            Debug.Log(s);
        }
    }

    private void LogWarning (object s)
    {
        if (logLevel >= LogLevel.Warning)
        {
            Debug.LogWarning(s);
        }
    }

    private void LogError (object s)
    {
        if (logLevel >= LogLevel.Error)
        {
            Debug.LogError(s);
        }
    }
}
