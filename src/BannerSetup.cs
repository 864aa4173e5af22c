/*
 * At start-up it sets the layout from AppSettings.Banner. With a banner, the menu and user
 * widgets' bottom edges rise by 16% of the UI root height and the banner's top edge is set to that
 * height. Without one, those offsets are zeroed and the banner is hidden.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour
{
	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;
	public UIRoot uiRoot;
	
	void Awake()
	{		
		menuWidget.gameObject.SetActive(true);
		if (AppSettings.Banner)
		{			
			ShowBanner();
		}
		else
		{
			HideBanner();
		}
	}

	private void ShowBanner()
	{			
		// A manualHeight of 1280 gives h = 204 after truncation.
		int h = (int)(uiRoot.manualHeight * 0.16f);
		bannerWidget.gameObject.SetActive(true);
		
		menuWidget.bottomAnchor.absolute = h; 
		userWidget.bottomAnchor.absolute = h; 
		bannerWidget.topAnchor.absolute = h; 
	}
	
	private void HideBanner()
	{
		menuWidget.bottomAnchor.absolute = 0;
		userWidget.bottomAnchor.absolute = 0;		
		bannerWidget.topAnchor.absolute = 0;
		
		bannerWidget.gameObject.SetActive(false);
	}
}
