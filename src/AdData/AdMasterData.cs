/*
 * Gathers the per-network ad settings assets in one ScriptableObject and can refresh eight of them
 * from JSON on the server. IDataDeserialize runs as a coroutine. It compares a version number read
 * through ActData with the one saved in PlayerPrefs. Only when the ActData value is larger does it
 * download one JSON file for each name in aspnames and write it into the asset that GetData
 * returns for that name. Fields with no name in aspnames are never refreshed here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using AdData;
using System;
using AdExtension;
using Malee;
using Act;

namespace AdData
{
    [CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/AdMasterData", fileName = "AdMasterDataTable", order = 110)]
    [ExecuteInEditMode]

    public class AdMasterData : ScriptableObject
    {
        public BannerTagData btdata;
        public NendData nenddata;
        public ImobileData imobiledata;
        public ZucksData zucksdata;
        public WebViewData webviewdata;
        public GoogleAdsTestDeviceData googletestdevicedata;
        public GoogleAdsData admobdata;
        public GoogleAdsData fluctdata;
        public GoogleAdsData imobileadxdata;
        public MaioData maiodata;
        public VungleData vungledata;
        public FiveData fivedata;
        public CrewData crewdate;

        /// <summary>
        /// Sets the download order and the names GetData accepts. Each name also becomes the JSON
        /// file name, so a name with no branch in GetData would have its JSON written into
        /// nenddata.
        /// </summary>
        [NonSerialized]
        private List<string> aspnames = new List<string>()
            {
                "nend",
                "imobile",
                "zucks",
                "webview",
                "admob",
                "fluct",
                "imobileadx",
                "maio",
            };

        public ScriptableObject GetData(string aspname)
        {
            // Any name not matched below falls back to nenddata, so an unknown name still returns
            // an asset rather than null.
            ScriptableObject sobj = nenddata;

            if (aspname == "nend") sobj = nenddata;
            else if (aspname == "imobile") sobj = imobiledata;
            else if (aspname == "zucks") sobj = zucksdata;
            else if (aspname == "webview") sobj = webviewdata;
            else if (aspname == "admob") sobj = admobdata;
            else if (aspname == "fluct") sobj = fluctdata;
            else if (aspname == "imobileadx") sobj = imobileadxdata;
            else if (aspname == "maio") sobj = maiodata;

            return sobj;
        }


        public IEnumerator IDataDeserialize()
        {
            // Example: ActData 3 against a saved 2 saves 3 and starts the downloads, while an
            // equal or lower value ends the coroutine with nothing fetched. The version is saved
            // before any download, so a download that fails is not tried again on a later call
            // with the same version.
            if (ActData.GetInt("adcode_version", 0) > PlayerPrefs.GetInt("adcode_version", 0))
            {
                PlayerPrefs.SetInt("adcode_version", ActData.GetInt("adcode_version"));
            }
            else
            {
                yield break;
            }

            for (var i = 0; i < aspnames.Count; i++)
            {
                // The URL ends with the network name followed by .json, giving one file per
                // network.
                var url = AdExtensions.StringBuild(new object[]{
                        "https://games.example/",
                        "halloweenparty",
                        "/json/",
                        aspnames[i],
                        ".json"
                    });

                using (var request = UnityWebRequest.Get(url))
                {
                    request.redirectLimit = 10;
                    request.SetRequestHeader("Content-Type", "application/json");
                    request.SetRequestHeader("Accept", "application/json");

                    // Waits for the response, so the checks below run only after the request has
                    // finished.
                    yield return request.Send();
                    try { 
                        if (request.isError)
                        {
                            var errmsg = AdExtensions.StringBuild(new object[] { url, "\n", request.responseCode, " :", request.error });
                            Debug.LogWarning(errmsg);
                        }
                        else
                        {
                            var download_text = request.downloadHandler.text;
                            try { 
                                // An empty body is skipped so the asset keeps its values.
                                // FromJsonOverwrite changes only the fields present in the JSON.
                                if (!string.IsNullOrEmpty(download_text)) JsonUtility.FromJsonOverwrite(download_text, GetData(aspnames[i]));
                            }
                            catch (Exception ex)
                            {
                                var errmsg = AdExtensions.StringBuild(new object[] { url, "\n", ex.Message });
                                AdDebug.LogWarning(errmsg);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AdDebug.LogWarning(ex.Message);

                    }
                }
                // Waits one frame before the next network's request.
                yield return null;
            }
        }
    }
}
