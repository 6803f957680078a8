// Stand-in for the UniShare social-network plug-in, a sign-in and posting service that can't be had
// here. Authorising binds the account for the run; a post is printed and kept in
// unishare-posts.txt under Application.persistentDataPath instead of being sent, and succeeds for
// a bound account whose image is there (a local file that exists, or a URL).
using System.IO;
using UnityEngine;

namespace UniShare {

	public enum PlatformType { SinaWeibo = 0, Weixin = 5, FaceBook = 6, Twitter = 7 }
	public enum WXScene { Session, Timeline }
	public enum ReturnType { SUCCESS, FAILURE }

	public class ResponseResult {
		public ReturnType returnType;
	}

	public delegate void OauthCallBack (PlatformType type, bool success);
	public delegate void ShareCallBack (ResponseResult res);

	public abstract class Platform {
		protected PlatformType type;
		public bool IsBinded { get; private set; }
		public event OauthCallBack OnOauthCallBack;
		public event ShareCallBack OnCallBack;

		public void Authorize () {
			IsBinded = true;
			if (OnOauthCallBack != null) OnOauthCallBack(type, true);
		}

		protected void Post (string text, string link, string image, bool bound) {
			string post = type + " text \"" + text + "\" link " + link + " image " + image;
			Engine.Log("share", post);
			File.AppendAllText(Path.Combine(Application.persistentDataPath, "unishare-posts.txt"), post + "\n");
			bool there = image.StartsWith("http://") || image.StartsWith("https://") || File.Exists(image);
			if (OnCallBack != null) OnCallBack(new ResponseResult { returnType = bound && there ? ReturnType.SUCCESS : ReturnType.FAILURE });
		}
	}

	public class Facebook : Platform {
		public static Facebook instance { get { return Engine.Single<Facebook>(); } }
		public Facebook () { type = PlatformType.FaceBook; }
		public void ShareWithImage (string message, string name, string link, string caption, string description, string picture) {
			Post(message + " | " + name + " | " + caption + description, link, picture, IsBinded);
		}
	}

	public class Twitter : Platform {
		public static Twitter instance { get { return Engine.Single<Twitter>(); } }
		public Twitter () { type = PlatformType.Twitter; }
		public void ShareWithImage (string text, string imagePath) { Post(text, "", imagePath, IsBinded); }
	}

	public class SinaWeibo : Platform {
		public static SinaWeibo instance { get { return Engine.Single<SinaWeibo>(); } }
		public SinaWeibo () { type = PlatformType.SinaWeibo; }
		public void ShareWithImage (string text, string imagePath) { Post(text, "", imagePath, IsBinded); }
	}

	// WeChat has no account binding.
	public class Weixin : Platform {
		public static Weixin instance { get { return Engine.Single<Weixin>(); } }
		public Weixin () { type = PlatformType.Weixin; }
		public void ShareWithImage (string imagePath, WXScene scene) { Post("", "", imagePath, true); }
	}
}
