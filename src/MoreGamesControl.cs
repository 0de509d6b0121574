using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesControl : MonoBehaviour
{
    public Text CaptionText;
    public Image BannerImage;
    
    // set this from inspector 
    public string DataPrefix;
    
	public string URL_iOS;
	public string URL_Android;
	public string URL_Amazon;
	
	private bool _loading;
	
    void Start ()
    {
        _loading = false;    
    }

    void OnEnable ()
    {
        if (!_loading)
        {
            _loading = true;
            Invoke ("LoadXML", 0.1f);
        }
    }

    void LoadXML ()
    {
        Debug.Log ("Loading More Games from server...");
        string platformPrefix = "ios";
        
#if UNITY_ANDROID
		platformPrefix = "gp";
#endif
#if UNITY_EDITOR
		platformPrefix = "gp";
#endif

        string uri = "http://www.games.example/appscreens/highschoolescape2/moregames_{0}.xml";
        
        uri = string.Format (uri, platformPrefix);

        WWW www = new WWW (uri);
        StartCoroutine (ReadXMLCo (www));
        
    }

    void ShowErrorReadingFromServer ()
    {
        _loading = false;
        Debug.Log ("Error reading more games from server!");

    }

    IEnumerator ReadXMLCo (WWW www)
    {
        yield return www;

        if (string.IsNullOrEmpty (www.error))
        {
            try
            {

                string xmlback = www.text;
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument ();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml (xmlback);

                URL_iOS = xmldoc.GetElementsByTagName (DataPrefix + "_link_ios")[0].InnerText;
				URL_Android = xmldoc.GetElementsByTagName (DataPrefix + "_link_and")[0].InnerText;
				URL_Amazon = xmldoc.GetElementsByTagName (DataPrefix + "_link_amz")[0].InnerText;
				
                string img = xmldoc.GetElementsByTagName (DataPrefix + "_img") [0].InnerText;
                
                CaptionText.text = xmldoc.GetElementsByTagName (DataPrefix + "_txt") [0].InnerText;

                WWW www2 = new WWW (img);
                
                StartCoroutine (ReadBannerImageCo (www2));
            }
            catch
            {
                ShowErrorReadingFromServer ();
            }
        } else
        {
            ShowErrorReadingFromServer ();
        }
    }

    public IEnumerator ReadBannerImageCo (WWW www)
    {

        yield return www;


        if (string.IsNullOrEmpty (www.error))
        {

            try
            {
                Texture2D texture = www.texture;
                Sprite sprite;

                sprite = Sprite.Create (texture,
                    new Rect (0, 0, texture.width, texture.height),
                    new Vector2 (0.5f, 0.5f));

                BannerImage.sprite = sprite;


                Debug.Log ("Successfully loaded new More games");

                _loading = false;

            }
            catch
            {
                ShowErrorReadingFromServer ();
            }
        } else
        {
            ShowErrorReadingFromServer ();
        }
    }
	
	public void OnDownloadPressed()
	{

#if UNITY_ANDROID
		Application.OpenURL(URL_Android);

		Debug.Log("Opening Android URL for MOREGAMES");

#endif

#if UNITY_EDITOR && !UNITY_ANDROID
		Application.OpenURL(URL_Android);

		Debug.Log("Opening Android URL for MOREGAMES");

#endif

#if UNITY_IPHONE
		Application.OpenURL(URL_iOS);
		
		Debug.Log("Opening iOS URL for MOREGAMES");
#endif
	}
}
