// The host's part, which Unity does for the game's scripts: each level's objects built as its scene
// would be. Every public field that a script reads gets a placeholder of its type named after the
// field (array entries numbered from 0), on its own spot of a grid so that a tap hits what it
// names; the level's code then sets what the scripts' rules need.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class Host {
	const int coinLayer = 8;
	const string biggest = "tt 6 weizhi 3 zhuyinxiao 3 haidaoyinxiao 2 qianshengyin 6", sum = "yingbi 9 weizhi 5 xiamianweizhi 3 jiafashengyin 12 zhuyinxiao 3 haidaoyinxiao 2";
	Dictionary<string, GameObject> named;
	int placed;

	public void Load (string level) {
		named = new Dictionary<string, GameObject>();
		placed = 0;
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		switch (level) {
		case "main":
			main card = Script<main>("tt 6 weizhi 6 zhuyinxiao 4 haidaoyinxiao 2", "fangguang weixing", "tt");
			card.playp = true;
			foreach (GameObject slot in card.weizhi) slot.layer = coinLayer;
			break;
		case "caidaxiao1":
			Script<zuida>(biggest, "yingbilizi xiangzhilizhi", "tt");
			break;
		case "caidaxiao2":
			Script<zuixiao>(biggest, "yingbilizi xiangzhilizhi", "tt");
			break;
		case "pintu3":
			Pintu();
			break;
		case "fenlei":
			Fenlei();
			break;
		case "jiajianfa1":
			Script<jiafa>(sum, "jiahao denghao wenhao xiangzhilizi xinxinglizi", "yingbi");
			break;
		case "jiajianfa2":
			Script<jianfa>(sum, "jiahao denghao wenhao xiangzhilizi xinxinglizi", "yingbi");
			break;
		case "paopao":
			paopao bubbles = Script<paopao>("yingbi 6 weizhi 3 jieshuweizhi 3 qianshu 6 langdu 6 shu 10", "paolizi paolizi2", "yingbi");
			Make("sprite", bubbles.tiao.transform).AddComponent<UISprite>();
			Make("sprite", bubbles.shuzi.transform).AddComponent<UISprite>();
			bubbles.jieshuweizhi2.position = bubbles.shuzi.transform.position;
			break;
		case "shop":
		case "share":
			Menu(level == "share" ? 1 : 0);
			break;
		case "ruchangdonghua":
			Script<ruchangdonghua>("weizhi 1", "", "");
			break;
		case "shujiyanse":
			Script<shujiyanse>("", "", "");
			break;
		case "Waypoint":
			for (int i = 0; i < 3; i++) Make("Waypoint" + i).AddComponent<Waypoint>();
			break;
		default:
			output.WriteLine("level " + level + " is not in this code");
			break;
		}
	}

	// Coin drag matching: the coins, outlines, finished coins, resting places and the trigger over
	// the outlines all sit in the group zhengge, which the script moves as one.
	void Pintu () {
		Pengzhuang p = Script<Pengzhuang>("qianshengyin 6 zhuyinxiao 3 haidaoyinxiao 2 caizhi 6 toumingcaizhi 6", "xiangzilizhi yingbilizi1 yingbilizi2", "");
		Transform group = p.zhengge.transform;
		GameObject[] coins = { p.tt1, p.tt2, p.tt3, p.tt4 }, outlines = { p.tishi1, p.tishi2, p.tishi3, p.tishi4 }, done = { p.wan1, p.wan2, p.wan3, p.wan4 };
		Transform[] places = { p.weizhi1, p.weizhi2, p.weizhi3, p.weizhi4 };
		for (int i = 0; i < 4; i++) {
			float x = -0.45f + 0.3f * i;
			Place(coins[i].transform, group, x, 0);
			coins[i].name = "t" + (i + 1) + "_1";
			coins[i].AddComponent<tuodong>();
			coins[i].AddComponent<BoxCollider>();
			Place(outlines[i].transform, group, x, 0.5f);
			Place(done[i].transform, group, x, 0.5f);
			done[i].renderer.enabled = false;
			Place(places[i], group, x, -0.4f);
		}
		Place(p.transform, group, 0, 0.5f);
		BoxCollider trigger = p.gameObject.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(1.2f, 0.3f, 1);
	}

	// Sorting: the two posts and six slots sit in the group zhengge; coins in the slots are dragged.
	void Fenlei () {
		fenlei f = Script<fenlei>("yingbi 6 weizhi 6 qianshu 6 haidaoyinxiao 2", "xiangzhilizhi yingbilizhi", "yingbi");
		Transform group = f.zhengge.transform;
		foreach (GameObject coin in f.yingbi) coin.AddComponent<yidong>();
		for (int i = 0; i < 6; i++) Place(f.weizhi[i].transform, group, -0.625f + 0.25f * i, -0.5f);
		foreach (GameObject post in new[] { f.zuozhu, f.youzhu }) {
			Place(post.transform, group, post == f.zuozhu ? -0.9f : 0.9f, 0);
			BoxCollider trigger = post.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			trigger.size = new Vector3(0.3f, 0.6f, 1);
			Fill(post.AddComponent<zhuang>(), "", "", "");
		}
	}

	// The menu with the parental gate (shuoc) open, the shop page and the share page
	// (fenxiang_jinru) under "UI Root (2D)/Camera", as the menu scene holds them.
	void Menu (int panding) {
		Transform ui = Make("Camera", Make("UI Root (2D)").transform).transform;
		foreach (string button in new[] { "kaishi_an", "goumai_an", "shezhi_an", "fenxiang_an" }) Button(button, ui).collider.enabled = false;
		named["shangdian_an"] = named["goumai_an"];
		named["fengxiang_an"] = named["fenxiang_an"];
		Make("xiaoguo", ui).SetActive(false);
		GameObject gate = Make("shuoc", ui);
		for (int i = 0; i < 3; i++) {
			Make("shangshu" + i, gate.transform).AddComponent<UISprite>();
			Make("zhongshu" + i, gate.transform).AddComponent<UISprite>();
		}
		for (int i = 0; i < 9; i++) named["xiamianshu" + i] = Button((i + 1).ToString(), gate.transform);
		Button("fanhui", gate.transform);
		GameObject shop = Make("goumai", ui);
		Button("goumaifanhui", shop.transform);
		shop.SetActive(false);
		GameObject page = Make("fenxiangyemia1", ui);
		named["fenxiangyemian"] = page;
		foreach (string button in new[] { "facebook", "sina", "fanhui" }) Button(button, page.transform);
		page.SetActive(false);
		GameObject window = Make("sharew", ui);
		Button("share_an", window.transform);
		Button("fanhui_an", window.transform);
		window.SetActive(false);
		Make("zhuan", ui).SetActive(false);
		Make("shu", ui).AddComponent<GUIText>();
		shuoc s = gate.AddComponent<shuoc>();
		s.panding = panding;
		Fill(s, "shangshu 3 zhongshu 3 xiamianshu 9", "", "");
		Fill(page.AddComponent<fenxiang_jinru>(), "", "", "");
	}

	GameObject Button (string name, Transform parent) {
		GameObject button = Make(name, parent);
		button.AddComponent<BoxCollider>();
		return button;
	}

	static void Place (Transform t, Transform parent, float x, float y) {
		t.parent = parent;
		t.localPosition = new Vector3(x, y, 0);
	}

	GameObject Make (string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(placed % 8 * 0.5f - 1.75f, placed / 8 * 0.5f - 1.75f, 0);
		placed++;
		if (!named.ContainsKey(name)) named[name] = go;
		go.AddComponent<Renderer>().material = new Material { name = name };
		go.AddComponent<Animation>();
		if (name == "yanhualiziu") {
			go.AddComponent<ParticleSystem>();
			go.AddComponent<yanhua>();
		}
		return go;
	}

	// The script on an object named after it, its fields filled.
	T Script<T> (string lengths, string prefabs, string coins) where T : MonoBehaviour, new() {
		T script = Make(typeof(T).Name).AddComponent<T>();
		Fill(script, lengths, prefabs, coins);
		return script;
	}

	// lengths: "field count ..." for arrays; prefabs are kept out of the scene, and coins are
	// prefabs with a collider on the layer that the scripts' raycasts take.
	void Fill (MonoBehaviour script, string lengths, string prefabs, string coins) {
		List<string> words = lengths.Split(' ').ToList();
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (!typeof(UnityEngine.Object).IsAssignableFrom(type) && type != typeof(LayerMask)) continue;
			int count = f.FieldType.IsArray ? int.Parse(words[words.IndexOf(f.Name) + 1]) : 1;
			Array values = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++) {
				string name = f.FieldType.IsArray ? f.Name + i : f.Name;
				if (type == typeof(GameObject) || type == typeof(Transform)) {
					GameObject go = named.ContainsKey(name) ? named[name] : Make(name);
					if (coins.Split(' ').Contains(f.Name)) {
						go.AddComponent<BoxCollider>();
						go.layer = coinLayer;
					}
					if (prefabs.Split(' ').Contains(f.Name) || coins.Split(' ').Contains(f.Name)) Engine.Prefab(go);
					values.SetValue(type == typeof(Transform) ? (object)go.transform : go, i);
				}
				else if (type == typeof(AudioClip)) values.SetValue(new AudioClip { name = name }, i);
				else if (type == typeof(Material)) values.SetValue(new Material { name = name }, i);
				else if (type == typeof(Texture2D)) values.SetValue(new Texture2D { name = name }, i);
				else values.SetValue((LayerMask)(1 << coinLayer), i);
			}
			f.SetValue(script, f.FieldType.IsArray ? values : values.GetValue(0));
		}
	}
}
