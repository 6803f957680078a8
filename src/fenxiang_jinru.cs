/*
 * Runs a share panel that posts an image to Facebook, Twitter, Sina Weibo or WeChat through
 * UniShare. A social button either opens the send window at once, when the account is already
 * bound, or starts authorization; a successful OAuth callback then opens the same window. The send
 * window stores the chosen platform in platformType, and the send button posts to that platform
 * and shows the spinner. The share callback clears the spinner, and only the first successful
 * share adds 50 to the "yanhuashu" count saved in PlayerPrefs.
 */
using UnityEngine;
using UniShare;
using System.IO;

public class fenxiang_jinru : MonoBehaviour {
	public GameObject xiaoguo;
	public GameObject sharew;
	public GameObject share_an;
	public GameObject zhuan;
	public GameObject kaishi_an;
	public GameObject shangdian_an;
	public GameObject fanhui_an;
	public GameObject shezhi_an;
	public GameObject fenxiang_an;
	public GameObject shu;
	

	private PlatformType platformType;
	private WXScene wxScene;
	private string url = "https://store.example/app/pirate-coin-adventure";
	private string imgUrl = "http://www.studio.example/xuanchuan.jpg";
	private string imgPath = "testPicture.jpg";

	// Use this for initialization
	void Start () {
		// Copies the bundled "picture" asset to persistent storage once, so the platforms that
		// take a local file path have a real file to read; later runs reuse the copy.
		imgPath = Application.persistentDataPath + "/" + imgPath;
		if (!File.Exists(imgPath))
		{
			TextAsset img = Resources.Load("picture") as TextAsset;
			File.WriteAllBytes(imgPath, img.bytes);
		}
		
		GameObject go;
		// Each button is found by its full scene path and sent to one handler, which tells them
		// apart by GameObject name.
		go = GameObject.Find ("UI Root (2D)/Camera/fenxiangyemia1/facebook");
		UIEventListener.Get(go).onClick = OnSocialButtonClick;

		go = GameObject.Find ("UI Root (2D)/Camera/fenxiangyemia1/sina");
		UIEventListener.Get(go).onClick = OnSocialButtonClick;
		
		go = GameObject.Find ("UI Root (2D)/Camera/fenxiangyemia1/fanhui");
		UIEventListener.Get(go).onClick = OnSocialButtonClick;
		
		UIEventListener.Get(share_an).onClick = OnButtonSend;
		UIEventListener.Get(fanhui_an).onClick = fanhuizhu;

		RegisterOpenPlatforms();
	}

	void OnSocialButtonClick(GameObject button){
		if(button.name == "sina") {
			// A bound account skips authorization: the panel hides and the send window opens
			// straight away.
			if(SinaWeibo.instance.IsBinded){

				NGUITools.SetActive(this.gameObject, false);
				
				SendToPlatform(PlatformType.SinaWeibo);
				print(platformType);
			} else {
				// With no binding, nothing is sent here; oauthCallback picks up the flow after
				// authorization succeeds.
				SinaWeibo.instance.Authorize();
			}
		} else if (button.name == "facebook"){
			if(Facebook.instance.IsBinded){
				NGUITools.SetActive(this.gameObject, false);
				
				SendToPlatform(PlatformType.FaceBook);
			} else {
				Facebook.instance.Authorize();
			}
			
		} else if (button.name == "tweiter"){
			if(Twitter.instance.IsBinded){
				NGUITools.SetActive(this.gameObject, false);
				
				SendToPlatform(PlatformType.Twitter);
			} else {
				Twitter.instance.Authorize();
			}
		} else if (button.name == "weixin"){
			
			NGUITools.SetActive(this.gameObject, false);
			
			SendToPlatform(PlatformType.Weixin);
		}
		else if(button.name=="fanhui"){

			// Going back turns the main menu colliders and the effect object on again before the
			// panel is hidden, so the menu accepts clicks again.
			kaishi_an.GetComponent<BoxCollider>().enabled = true;
			shangdian_an.GetComponent<BoxCollider>().enabled = true;
			shezhi_an.GetComponent<BoxCollider>().enabled = true;
			fenxiang_an.GetComponent<BoxCollider>().enabled = true;
			xiaoguo.SetActive(true);
			NGUITools.SetActive(this.gameObject,false);
		}
	}

	void RegisterOpenPlatforms(){
		// The handlers are attached to shared platform instances, so each one is detached in
		// OnDestroy; otherwise the instances would keep calling into a destroyed component.
		Facebook.instance.OnOauthCallBack += oauthCallback;
		Twitter.instance.OnOauthCallBack += oauthCallback;
		SinaWeibo.instance.OnOauthCallBack += oauthCallback;
		
		
		Facebook.instance.OnCallBack += OnShareCallBack;
		Twitter.instance.OnCallBack += OnShareCallBack;
		SinaWeibo.instance.OnCallBack += OnShareCallBack;
		Weixin.instance.OnCallBack += OnShareCallBack;
	}

	void OnDestroy(){
		Facebook.instance.OnOauthCallBack -= oauthCallback;
		Twitter.instance.OnOauthCallBack -= oauthCallback;
		SinaWeibo.instance.OnOauthCallBack -= oauthCallback;
		Facebook.instance.OnCallBack -= OnShareCallBack;
		Twitter.instance.OnCallBack -= OnShareCallBack;
		SinaWeibo.instance.OnCallBack -= OnShareCallBack;
		Weixin.instance.OnCallBack -= OnShareCallBack;
	}

	// Update is called once per frame
	void Update () {
		
	}

	//6 facebook 7tweiter 0 sina 5 weixin 
	void SendToPlatform(PlatformType pType){
		
		// Shows the send window first, then records the platform that OnButtonSend will post to.
		NGUITools.SetActive(sharew, true);
		ShowSendWindowWithPlatform(pType);
	}
	
	
	void oauthCallback(PlatformType pType, bool success){
		
		if(success) {
			// A failed authorization does nothing, so the user can press the social button again.
			SendToPlatform(pType);
			
		}
		
	}
	
	void ShowSendWindowWithPlatform(PlatformType pType){
		
		platformType = pType;
	}
	
	void OnButtonSend(GameObject button){
		// The send button stays disabled and the spinner stays visible until a SUCCESS callback or
		// the back handler fanhuizhu.
		share_an.GetComponent<BoxCollider>().enabled = false;
		NGUITools.SetActive(zhuan, true);
		if(platformType == PlatformType.FaceBook) {
			// Facebook is given the remote image URL and link. The other platforms are given the
			// local file written in Start.
			Facebook.instance.ShareWithImage("It`s so cool!","Pirate Coin Adventure", url, "Recognizing coins"," and knowing their value", imgUrl);
		} else if (platformType == PlatformType.Twitter){
			Twitter.instance.ShareWithImage("shareText", imgPath);
		} else if (platformType == PlatformType.SinaWeibo){
			SinaWeibo.instance.ShareWithImage("It`s so cool!", imgPath);
		} else if (platformType == PlatformType.Weixin){
			Weixin.instance.ShareWithImage(imgPath, wxScene);
		}
	}
	
	void OnShareCallBack(UniShare.ResponseResult res){
		// Results other than SUCCESS leave the UI unchanged.
		if(res.returnType == ReturnType.SUCCESS){
			NGUITools.SetActive(zhuan, false);
			share_an.GetComponent<BoxCollider>().enabled = true;
			// The "fenxiang" key marks that the reward was paid. For example, with 120 stored, the
			// first success saves and shows 170, and later successes add nothing.
			if(PlayerPrefs.HasKey("fenxiang")){
			}
			else{
				int ss = PlayerPrefs.GetInt("yanhuashu");
				PlayerPrefs.SetInt("yanhuashu", ss+50);
				shu.guiText.text = (ss+50).ToString();
				PlayerPrefs.SetString("fenxiang","yes");
			}
		}
	}

	/// <summary>
	/// Closes the send window and puts every menu and share collider back, undoing the locks set by
	/// the panel and by OnButtonSend.
	/// </summary>
	void fanhuizhu(GameObject but){

		kaishi_an.GetComponent<BoxCollider>().enabled = true;
		shangdian_an.GetComponent<BoxCollider>().enabled = true;
		shezhi_an.GetComponent<BoxCollider>().enabled = true;
		fenxiang_an.GetComponent<BoxCollider>().enabled = true;
		share_an.GetComponent<BoxCollider>().enabled = true;
		NGUITools.SetActive(zhuan, false);
		NGUITools.SetActive(xiaoguo,true);
		NGUITools.SetActive(sharew,false);
	}
}
