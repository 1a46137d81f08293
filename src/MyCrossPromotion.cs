/*
 * Drives the cross-promotion ad images and buttons. What each object shows and does depends on its
 * GameObject name. Start picks the sprite from Constants and hides the object if it has nothing to
 * show. A click opens the promoted game's URL, logs a Flurry event for that placement and asks the
 * AdsManager to load the promotion ads again.
 */
using Analytics;
using UnityEngine;
using UnityEngine.UI;

public class MyCrossPromotion : MonoBehaviour {
    Button thisButton;

    // Use this for initialization
    void Start()
    {
	// The lambda passes the object's name, and OnClick switches on that name.
	GetComponent<Button>().onClick.AddListener(() => {
                OnClick(gameObject.name);
        });


        // If a MenuAds or SubMenuBanner object has no sprite yet, it falls through to the final
        // else and its parent is deactivated.
        if (gameObject.name == "MenuAds" && Constants.MenuAdsSprite!=null)
        {
		GetComponent<Image>().sprite = Constants.MenuAdsSprite;
        }else if (gameObject.name == "SubMenuBanner" && Constants.SubmenuSprite!=null)
        {
		GetComponent<Image>().sprite = Constants.SubmenuSprite;
	}else if(gameObject.name == "QuitMenuAd")
	{
		if(Constants.QuitAdsSprite!=null)
		{
		GetComponent<Image>().sprite = Constants.QuitAdsSprite;
		}
		else
		{
		// With no quit-menu sprite, only the Image is turned off, so the object stays active.
		GetComponent<Image>().enabled=false;
		}

	}else
        {
		// Any name not matched above turns off the parent object.
		transform.parent.gameObject.SetActive(false);
	}
  
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Reapplies the current Constants.MenuAdsSprite and does not check for null.
    /// </summary>
    public void SetMenuAdsImage()
    {
        GetComponent<Image>().sprite = Constants.MenuAdsSprite; 
    }

    void OnClick(string name)
    {
        // The three ad cases differ only in the event name they log.
        switch (name)
        {
            case "MenuAds":
				Application.OpenURL (Constants.CrossPromotionGameUrl.ToString());
                Analytics.Flurry.Instance.LogEvent("MenuIconClicked");
				GameObject.FindGameObjectWithTag ("AdsManager").GetComponent<AdsManager> ().LoadMyCrossPromotionAds ();
                break;
            case "SubMenuBanner":
				Application.OpenURL(Constants.CrossPromotionGameUrl.ToString());
                Analytics.Flurry.Instance.LogEvent("SubmenuIconClicked");
				GameObject.FindGameObjectWithTag ("AdsManager").GetComponent<AdsManager> ().LoadMyCrossPromotionAds ();
                break;
            case "QuitMenuAd":
				Application.OpenURL(Constants.CrossPromotionGameUrl.ToString());	
                Analytics.Flurry.Instance.LogEvent("QuickAdClicked");			
				GameObject.FindGameObjectWithTag ("AdsManager").GetComponent<AdsManager> ().LoadMyCrossPromotionAds ();
                break;
            case "NextButton":
                break;
        }
    }
    void EnableMenuAds()
    {


    }
}
