using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AdData
{
	public int id;
	public string url;
	public string banner;
	public string yayinDurum;
	public string icon;
	public string oyunadi;
	public string yazi;
}
	

public class AdvertisementManager : MonoBehaviour
{
	private Sprite                          sprite;
	public  Image                           image;
	public  GameObject                      parent;
	public  RawImage miniIcon;
	public  Text     iconText;
	[NonSerialized]
	public  bool     inView;
	public static   AdvertisementManager    instance;
    private         string                  url;
	private         Texture2D               adImage;
	[NonSerialized]
	public  bool                            isShown;


	private void Awake ()
	{
		instance = this;
		inView   = false;
		isShown  = false;
	}

	private IEnumerator Start ()
	{
		string platform = string.Empty;
		#if UNITY_ANDROID
		platform = "android";
		#else
		platform = "ios";
		#endif

		using WWW adProperty = new WWW (Uri.EscapeUriString("http://ads.example/?game=38" + "&platform=" + platform));
		yield return adProperty;
		Debug.Log(adProperty.text);
		if(string.IsNullOrEmpty(adProperty.error))
		{
			AdData adData;
			try
			{
				adData = JsonUtility.FromJson<AdData>(adProperty.text);
			}
			catch (Exception)
			{
				isShown = true;
				yield break;
			}

			// if advertisement publish status is PASSIVE, do nothing
			if (string.IsNullOrEmpty (adData.yayinDurum) || adData.yayinDurum.ToLower () == "false")
			{
				isShown = true;
				yield break;
			}
			
			// if any banner image exists, try to download it
			if (!string.IsNullOrEmpty (adData.banner))
			{
				using WWW adPicture = new WWW (Uri.EscapeUriString("http://ads.example/upload/reklamlar/" + adData.banner));
				yield return adPicture;
				if(string.IsNullOrEmpty(adPicture.error) && adPicture.texture != null)
				{
					adImage = adPicture.texture;
				}
				else
				{
					isShown = true;
				}
			}
			else
			{
				isShown = true;
				yield break;
			}
			
			// if url exists assign the url
			if (!string.IsNullOrEmpty (adData.url))
			{
			    url = adData.url;
                ShowAd (adImage, url);
			}
			else
			{
				isShown = true;
			}

			// try to download mini icon
			if (!string.IsNullOrEmpty (adData.icon))
			{
				using WWW miniIconPicture = new WWW (Uri.EscapeUriString ("http://ads.example/upload/reklamlar/" + adData.icon));
				yield return miniIconPicture;
				if (string.IsNullOrEmpty (miniIconPicture.error) && miniIconPicture.texture != null)
				{
					miniIcon.texture = miniIconPicture.texture;
					miniIcon.GetComponent<Button> ().onClick.AddListener (() =>
					{
						Application.OpenURL (url);
					});
					iconText.text = "Play " + adData.yazi;
					miniIcon.gameObject.SetActive (true);
					miniIcon.transform.parent.gameObject.SetActive (true);
					iconText.gameObject.SetActive (true);
				}
			}
			else
			{
				isShown = true;
				yield break;
			}
		}
		else
		{
			isShown = true;
		}
	}

	public void ShowAd ()
	{
		ShowAd(adImage, url);
	}
	
    public void ShowAd (Texture2D picture, string url)
    {
        if (picture == null)
            return;
		
		isShown       = true;
        sprite        = Sprite.Create(picture, new Rect(0, 0, picture.width, picture.height), new Vector2(0.5f, 0.5f));
        image.sprite  = sprite;
        inView        = true;
		image.GetComponent<Button> ().onClick.RemoveAllListeners ();
		image.GetComponent<Button> ().onClick.AddListener (() =>
		{
			inView = false;
			parent.SetActive (false);
			Application.OpenURL (url);
		});
        parent.SetActive (true);

        float picWidth      = image.sprite.rect.width;
        float picHeight     = image.sprite.rect.height;
        double adRatio      = picWidth / picHeight;

        float canvasWidth   = image.GetComponent<RectTransform>().rect.width;
        float canvasHeight  = image.GetComponent<RectTransform>().rect.height;
        double fittedWidth  = canvasHeight * adRatio;

        if (fittedWidth <= canvasWidth)
        {
            ResizeRect((float)fittedWidth, canvasHeight);
        }
        else
        {
            double fittedHeight = canvasWidth / adRatio;
            ResizeRect(canvasWidth, (float)fittedHeight);
        }
    }

    private void ResizeRect (float width, float height)
    {
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    public void CloseAd ()
    {
        inView = false;
        parent.SetActive(false);
    }
}
