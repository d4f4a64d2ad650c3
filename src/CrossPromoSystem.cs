/*
 * Fetches a list of cross-promoted apps from a web service and adds one button per app to a UI
 * container once that app's icon has downloaded. Awake hides the "more apps" line and disables the
 * object when cross-promo is off. Start takes the VkApi singleton and its Downloader, then starts
 * the fetch coroutine. Each app's dictionary is passed in the download request's CustomData, so
 * the finish callback can read that app's url and name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using com.playGenesis.VkUnityPlugin;

public class CrossPromoSystem : MonoBehaviour
{
    public CrossPromoItemButton crossPromoItemButtonPrefab;
    [HideInInspector]
    public VkApi vkapi;
    [HideInInspector]
    public Downloader d;
    public RectTransform itemsContainer;
    public Transform LineMoreApps;

    void Awake()
    {
        // The line stays hidden until the first icon download finishes and its callback turns it
        // on.
        LineMoreApps.gameObject.SetActive(false);
        if (!CrossPromo.GetUseCrossPromoStatic())
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        vkapi = VkApi.VkApiInstance;
        // The Downloader must sit on the VkApi instance's GameObject; otherwise d is null and
        // d.download throws in the loop.
        d = vkapi.gameObject.GetComponent<Downloader>();
        StartCoroutine(getCrossApps());
    }

    IEnumerator getCrossApps()
    {
        yield return new WaitForSeconds(2f);
        WWWForm form = new WWWForm();
        form.AddField("id", CrossPromo.GetAppIdStatic());
        form.AddField("platform", CrossPromo.GetCurrentPlatform());
        WWW www = new WWW("https://crosspromo.example/appusers/?method=cross.getApps", form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error: " + www.error);
            yield break;
        }
        else
        {
            Debug.Log(www.text);
        }

        var dict = com.playGenesis.VkUnityPlugin.MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
        // Expects JSON shaped like {"data":{"apps":[...]}}. A missing key or a different shape
        // throws here and ends the coroutine.
        var resp = (Dictionary<string, object>)dict["data"];
        List<object> items = (List<object>)resp["apps"];
        if (items.Count == 0)
        {
            gameObject.SetActive(false);
        }
        foreach (var item in items)
        {
            var linkToIcon = (string)((Dictionary<string, object>)item)["icon"];
            var doOnFinish = new System.Action<DownloadRequest>((DownloadRequest downloadRequest) =>
            {
                // LoadImage resizes the texture to the decoded image, so the sprite rect uses the
                // loaded width and height rather than 300.
                var cachedIconsTexture = new Texture2D(300, 300);
                cachedIconsTexture.LoadImage(downloadRequest.DownloadResult.bytes);
                Sprite spriteFromPhoto = Sprite.Create(cachedIconsTexture, new Rect(0, 0, cachedIconsTexture.width, cachedIconsTexture.height), new Vector2(0.5f, 0.5f));

                string link = (string)((Dictionary<string, object>)downloadRequest.CustomData[0])["url"];
                string name = (string)((Dictionary<string, object>)downloadRequest.CustomData[0])["name"];

                LineMoreApps.gameObject.SetActive(true);
                var btngame = Instantiate<CrossPromoItemButton>(crossPromoItemButtonPrefab);
                btngame.transform.SetParent(itemsContainer);
                // SetParent keeps world scale by default, so the local scale is reset to one to
                // fit the container.
                btngame.transform.localScale = Vector3.one;
                btngame.UpData(spriteFromPhoto, link, name);
            });
            var request = new DownloadRequest
            {
                url = linkToIcon,
                onFinished = doOnFinish,
                CustomData = new object[] {
                    item
                }
            };
            d.download(request);
        }
    }

    void Update()
    {

    }
}
