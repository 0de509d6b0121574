/*
 * Opens a video walkthrough for a level after a rewarded ad. OpenCurrentLevelWalkthrough passes
 * the current level's video id to OnWatchWalkthroughPressed. That method skips the ad for players
 * who bought ad removal or the VIP pack; otherwise it asks the ads manager for a rewarded video,
 * with OnAdWatched as the callback. OnAdWatched opens the video page externally, adds one step to
 * the walkthrough achievement, and clears the isOpening flag that blocks repeated presses.
 * OpenVideo and ParseQueryString form a separate path that fetches video info, parses it as query
 * strings and plays a stream full-screen.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Collections.Specialized;

public class WalkthroughController : MonoBehaviour
{
    string videoID;
    WWW www;
    /// <summary>
    /// True from a press until OnAdWatched runs or showing the ad throws; while it is true, further
    /// presses are ignored.
    /// </summary>
    bool isOpening;

    public void OpenCurrentLevelWalkthrough()
    {
        OnWatchWalkthroughPressed(Config.Instance.CurrentLevel.url);
    }

    public void OnWatchWalkthroughPressed(string ID = "4DKZ-JFl57A")
    {
        if (isOpening)
            return;
        Debug.Log("IsOpening = false");
        isOpening = true;
        // Reset on each press, so a null or empty ID opens the default video instead of keeping
        // the previous level's id.
        videoID = "4DKZ-JFl57A";
        if (ID != null && ID != string.Empty)
        {
            videoID = ID;
        }
        if (Purchaser.DisableAds.bought || Purchaser.VIPPack.bought)
        {
            Debug.Log("Ads Disabled");
            // Called directly, so the video opens without any ad.
            OnAdWatched();
        }

        else
        {
            try
            {
                Debug.Log("Trying to show rewarded video");
                // If no video is ready, the ads manager invokes the callback itself, so
                // OnAdWatched still runs.
                MelvedexAdsManager.Instance.ShowRewardedVideo(OnAdWatched);
            }
            catch
            {
                Debug.Log("catch Exception");
                // An exception releases the flag so the button responds again.
                isOpening = false;
            }
        }
    }

    public bool MyRemoteCertificateValidationCallback(object sender,
                                                      System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                      System.Security.Cryptography.X509Certificates.X509Chain chain,
                                                      System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        try
        {
            // Any error other than a chain error rejects the certificate outright.
            if ((sslPolicyErrors & ~System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != System.Net.Security.SslPolicyErrors.None)
            {
                return false;
            }
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
            {
                // For chain errors, each status other than unknown revocation triggers a rebuild
                // of the chain, with online revocation checks over the whole chain and a
                // one-minute timeout; a failed rebuild rejects the certificate.
                for (int i = 0; i < chain.ChainStatus.Length; i++)
                {

                    if (chain.ChainStatus[i].Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        chain.ChainPolicy.RevocationFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Online;
                        chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = System.Security.Cryptography.X509Certificates.X509VerificationFlags.NoFlag;
                        bool chainIsValid = chain.Build((System.Security.Cryptography.X509Certificates.X509Certificate2)certificate);
                        if (!chainIsValid)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        catch
        {
            // Any exception during the checks, such as a failed cast to X509Certificate2, also
            // rejects the certificate.
            return false;
        }
        return true;
    }

    void OpenVideo()
    {
        try
        {
			// Installed on ServicePointManager for the whole process, so the callback applies to
			// every later request, not only this one.
			System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback (MyRemoteCertificateValidationCallback);
			WebClient webClient = new WebClient();
			Stream data = webClient.OpenRead("https://www.youtube.com/get_video_info?video_id=" + videoID);
			StreamReader reader = new StreamReader(data);
			string s = reader.ReadToEnd();
			data.Close();
			reader.Close();
			NameValueCollection videoParams = new NameValueCollection();
			ParseQueryString(s, System.Text.Encoding.UTF8, videoParams);
			// The response is itself a query string; url_encoded_fmt_stream_map holds
			// comma-separated entries, each of which is another query string.
			var links = videoParams["url_encoded_fmt_stream_map"].Split(',');
			var qscollection = new NameValueCollection[links.Length];
			for (int i = 0; i < links.Length; i++)
			{
				var dic = new NameValueCollection();
				ParseQueryString(links[i], System.Text.Encoding.UTF8, dic);
				// The entry's sig value is appended to its url as a signature parameter.
				dic["url"] = dic["url"] + "&signature=" + dic["sig"];
				qscollection[i] = dic;
			}
			// Only the first entry is played.
			var downloadUrl = qscollection[0]["url"];
			Handheld.PlayFullScreenMovie(downloadUrl, Color.black, FullScreenMovieControlMode.Full);
			Debug.Log("done!");
        }
        catch
        {
            Debug.Log("Couldn't Open Video Walkthrough");
        }
    }

    public void OnAdWatched()
    {
        Debug.Log("OnAdWatched-Start");
        Debug.Log("OpeningURL");
        // videoID is appended as it is, without URL escaping.
        Application.OpenURL("https://www.youtube.com/watch?v=" + videoID);
            Debug.Log("Reporting Achievement");
            // Counted even when the ad was skipped for paying players.
            SocialController.IncrementAchievement(SocialController.Ids.Walkthrough, 1);
        isOpening = false;
        Debug.Log("OnAdWatched-End");

    }

    /// <summary>
    /// Splits name=value pairs separated by ampersands into result, unescaping both parts with the
    /// given encoding. A pair without an equals sign is added with a null name. Example:
    /// "a=1&amp;b" adds ("a","1") and then (null,"b"); an empty query adds nothing.
    /// </summary>
    private void ParseQueryString(string query, System.Text.Encoding encoding, NameValueCollection result)
    {
        if (query.Length == 0)
        {
            return;
        }
        var length = query.Length;
        int start = 0;
        bool first = true;
        // Each pass scans from start to the next ampersand and records the first equals sign as
        // the start of the value.
        while (start <= length)
        {
            var valueStart = -1;
            int index = -1;
            for (int k = start; k < length; k++)
            {
                if ((valueStart == -1) && (query[k] == '='))
                {
                    valueStart = k + 1;
                }
                else if (query[k] == '&')
                {
                    index = k;
                    break;
                }
            }
            if (first)
            {
                first = false;
                // The check runs after the scan and only for the first pair, so a leading question
                // mark is left out of the name.
                if (query[start] == '?')
                    start += 1;
            }
            string name;
            if (valueStart == -1)
            {
                name = null;
                valueStart = start;
            }
            else
            {
                name = WWW.UnEscapeURL(query.Substring(start, valueStart - start - 1), encoding);
            }
            // No ampersand means this is the last pair: the value runs to the end of the string,
            // and start becomes -1 to end the loop.
            if (index < 0)
            {
                start = -1;
                index = query.Length;
            }
            else
            {
                start = index + 1;
            }
            string value = WWW.UnEscapeURL(query.Substring(valueStart, index - valueStart), encoding);
            result.Add(name, value);
            if (start == -1)
            {
                break;
            }
        }
    }
}
