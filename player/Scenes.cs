// Stands in for the Unity player's scenes: builds "title" and "gamemain_ad" in code (what the scene files
// hold: objects, components, inspector fields, button hooks and animation clips). Art is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using NendUnityPlugin.AD;

public static partial class Scenes
{
	/// <summary>
	/// Program calls this before loading "title". Both scene builders and every prefab must be
	/// registered before any scene is built, because the game scene loads prefabs by path while it
	/// is being built.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("title", Title);
		EngineHost.RegisterScene(GameData.GAME_SCENE_FNAME, Game);
		RegisterPrefabs();
	}

	// ---- helpers ----
	static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		// With worldPositionStays false, the new object keeps its default local position, rotation
		// and scale under the parent.
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		// Deactivation happens after parenting, so the object is inactive from the start inside
		// its hierarchy.
		if (!active) g.SetActive(false);
		return g;
	}

	static GameObject Ui(string name, Transform parent, bool active = true)
	{
		var g = Go(name, parent, active);
		// The check avoids adding a second RectTransform when the object already has one.
		if (g.GetComponent<RectTransform>() == null) g.AddComponent<RectTransform>();
		return g;
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		var t = Ui(name, parent).AddComponent<Text>();
		// The text defaults to empty, so "show" prints such an object as "path = ".
		t.text = text;
		return t;
	}

	static Image Img(string name, Transform parent, bool active = true)
	{
		var i = Ui(name, parent, active).AddComponent<Image>();
		// The sprite is looked up by the object's own name; for example, Img("MenuBG", c) loads
		// "Sprite/MenuBG".
		i.sprite = Spr(name);
		return i;
	}

	static Button Btn(string name, Transform parent, params UnityAction[] calls)
	{
		// Every button is an active Image plus a Button, and calls are added in the order given.
		// With no calls, onClick stays empty for the caller to wire.
		var b = Img(name, parent).gameObject.AddComponent<Button>();
		foreach (var c in calls) b.onClick.AddListener(c);
		return b;
	}

	static GameObject CanvasGo(string name, Transform parent, bool active = true)
	{
		// Each canvas gets Canvas, CanvasGroup and GraphicRaycaster, so code that fetches any of
		// these from it finds one.
		var g = Ui(name, parent, active);
		g.AddComponent<Canvas>();
		g.AddComponent<CanvasGroup>();
		g.AddComponent<GraphicRaycaster>();
		return g;
	}

	static Sprite Spr(string name) { return Resources.Load<Sprite>("Sprite/" + name); }

	static Sprite[] Sprs(string prefix, int n)
	{
		var s = new Sprite[n];
		// D2 pads to two digits: Sprs("tab_normal", 2) gives tab_normal00 and tab_normal01.
		for (int i = 0; i < n; i++) s[i] = Spr(prefix + i.ToString("D2"));
		return s;
	}

	// An animation clip: the trigger name runs the action at once (Animator.clips of the engine stand-in).
	static void Clip(GameObject g, string trigger, Action action)
	{
		// The Animator is reused, so several triggers on one object, such as MenuCanvas's Open and
		// Close, share one clips table.
		var a = g.GetComponent<Animator>();
		if (a == null) a = g.AddComponent<Animator>();
		a.clips[trigger] = action;
	}

	static GameObject Sprite3D(string name, Transform parent)
	{
		// A world-space object with a SpriteRenderer and no RectTransform, used for the tomato's
		// effects and backgrounds.
		var g = Go(name, parent);
		g.AddComponent<SpriteRenderer>().sprite = Spr(name);
		return g;
	}

	// One per pet: main frames and ribbon (parts) frames, parts at least 4 long (SpriteAnimation.SetImages reads [3]).
	static SpriteAnimation.SpriteObjects[] PetFrames()
	{
		var s = new SpriteAnimation.SpriteObjects[SaveLoadData.GetSpecialCntMax()];
		for (int i = 0; i < s.Length; i++)
			s[i] = new SpriteAnimation.SpriteObjects { mainSprite = Sprs("pet" + i.ToString("D2") + "_", 2), partsSprite = Sprs("pet" + i.ToString("D2") + "_parts", 4), animationSpeed = 0.25f };
		return s;
	}

	static SpriteAnimation PetAnimation(string name, Transform parent, bool animate)
	{
		var g = Ui(name, parent);
		var a = g.AddComponent<SpriteAnimation>();
		// The order Main then Parts is the order of targetImage entries SpriteAnimation receives.
		a.targetImage = new[] { Img("Main", g.transform), Img("Parts", g.transform) };
		a.sprites = PetFrames();
		a.isAnimation = animate;
		return a;
	}

	// ---- title ----
	static void Title()
	{
		// The title scene holds only its manager, a camera and a canvas with a logo, a load circle
		// and a percentage text starting at "0%".
		Go("TitleSceneManager").AddComponent<TitleSceneManager>();
		Go("Main Camera").AddComponent<Camera>();
		var canvas = CanvasGo("Canvas", null).transform;
		Img("TitleLogo", canvas);
		Img("LoadCircle", canvas);
		Txt("NumText", canvas, "0%");
	}

	// ---- game ----
	static void Game()
	{
		// The farm panel comes first: its Awake wakes the farms, and Starts run in the order Awake ended, so
		// FarCtrlNN.Start sets m_FarID before GameSceneManager.Start restarts the shown farm (ReStartAPP).
		var farmPanel = Ui("FarmPanel", null);
		var sm = Go("SceneManager");
		var gsm = sm.AddComponent<GameSceneManager>();
		sm.AddComponent<UICtrl>();
		sm.AddComponent<InputCtrl>();
		sm.AddComponent<SoundCtrl>();
		sm.AddComponent<PoolTexture>();
		sm.AddComponent<FileManager>();
		sm.AddComponent<DebugDraw>();
		// An empty array by default, replaced below only in a debug start, so the field is never
		// null.
		gsm.m_ActiveTestObjetc = new GameObject[0];

		var cams = Go("Camera").transform;
		var cam = Go("Main Camera tomat", cams).AddComponent<Camera>();
		// A Unity camera looks along +z, so from z = -10 it sees the tomato at the origin and the
		// backgrounds at z = 10 behind it.
		cam.transform.position = new Vector3(0, 0, -10);
		Go("Main Camera UI OV", cams).AddComponent<Camera>();

		var field = Go("Field").transform;
		// Empty containers under Field, made in this order as siblings.
		foreach (var n in new[] { "MapObjeBack", "MapObje", "Gimic", "Chara", "Cursor", "Effect" }) Go(n, field);

		gsm.m_TomatObject = Tomato();

		var ui = Go("UIPac").transform;
		// The farm panel made first at the root is moved into the MainCanvas by Farms.
		var main = MainCanvas(ui, gsm, farmPanel);
		// Must come before DebugCanvas, which reads the MenuSetup rows this call fills.
		var money = MenuCanvas(ui, main.transform);
		// The scene's debug objects (switched on by GameSceneManager.Awake): the test canvas, in a debug start only.
		var test = DebugCanvas(ui, gsm);
		// The test canvas is always built, but it is handed to GameSceneManager only when the
		// debug flag is set.
		if (GameSceneManager.m_DebugFg) gsm.m_ActiveTestObjetc = new[] { test };

		Ads();
		money.storeManager = Go("StoreManager").AddComponent<StoreManager>();
	}

	// The tomato at the world origin, seen by the orthographic camera: screen centre (360, 640) hits it once
	// TomatoCtrl has grown it back to its scale (it is scaled 0 in Awake). Effects are siblings, not children.
	static GameObject Tomato()
	{
		var set = Go("3DGameObject").transform;
		var tomato = Go("tomato", set);
		tomato.layer = LayerMask.NameToLayer("tomato");
		// At scale 3, the collider radius of 0.5 gives a world radius of 1.5 around the origin.
		tomato.transform.localScale = new Vector3(3, 3, 3);
		tomato.AddComponent<SphereCollider>().radius = 0.5f;
		tomato.AddComponent<Rigidbody>();
		var tc = tomato.AddComponent<TomatoCtrl>();
		tc.m_angularVelocityR = -3f;
		tc.m_materiarls = new Material[10];
		for (int i = 0; i < 10; i++)
		{
			// Ten materials, with textures particle00 to particle09.
			tc.m_materiarls[i] = new Material(Shader.Find("Particles/Additive"));
			tc.m_materiarls[i].mainTexture = Resources.Load<Texture2D>("Textures/particle" + i.ToString("D2"));
		}
		tc.m_EffectOb00 = Sprite3D("EffectOb00", set);
		tc.m_FlashOb00 = Sprite3D("Flash00", set);
		tc.m_FlashOb01 = Sprite3D("Flash01", set);
		tc.m_FlashOb02 = Sprite3D("Flash02", set);
		tc.m_particle00 = Go("Particle00", set).AddComponent<ParticleSystem>();
		tc.m_particle01 = Go("Particle01", set).AddComponent<ParticleSystem>();
		tc.m_particle02 = Go("Particle02", set).AddComponent<ParticleSystem>();
		tc.m_BGColPanelObject = Sprite3D("BGColPanel", set);
		var bgSet = Go("BGSet", set);
		tc.m_BGSetObject = bgSet;
		tc.m_BGObject = new GameObject[SaveLoadData.GetBGImageCntMax()];
		for (int i = 0; i < tc.m_BGObject.Length; i++)
		{
			var bg = Sprite3D("bg" + i.ToString("D2"), bgSet.transform);
			// Each background sits at local z = 10 under BGSet, farther from the camera than the
			// tomato.
			bg.transform.localPosition = new Vector3(0, 0, 10);
			bg.AddComponent<TomatoBgBase>();
			tc.m_BGObject[i] = bg;
		}
		// Only bg00 gets the GmicPlane child and TomatoBgCtrl, so GetBGImageCntMax must be at
		// least 1.
		Sprite3D("GmicPlane", tc.m_BGObject[0].transform);
		tc.m_BGObject[0].AddComponent<TomatoBgCtrl>();
		return tomato;
	}

	static GameObject MainCanvas(Transform ui, GameSceneManager gsm, GameObject farmPanel)
	{
		var mc = CanvasGo("MainCanvas", ui);
		mc.AddComponent<GameCanvasCtrl>();
		var disp = mc.AddComponent<DispTextCtrl>();
		var t = mc.transform;
		// Children are made in draw order: Back first, then the farm panel, then the rest on top
		// of it.
		Img("Back", t);
		Farms(t, farmPanel);
		Ui("Furts", t);
		Ui("ValueEffect", t);
		Ui("Bonus", t);
		Btn("Present00Panel", t, () => gsm.OnPresentButton(6));
		Btn("Present01Panel", t, () => gsm.OnPresentButton(7));
		disp.m_MassageTxtObj = Txt("NewsText", t).gameObject;
		disp.m_TotalValueObj00 = Txt("Total00", t).gameObject;
		disp.m_TotalValueObj01 = Txt("Total01", t).gameObject;
		disp.m_TSECValueObj = Txt("SecValue", t).gameObject;
		disp.m_PlayerTitleObj = Txt("PlayerTitle", t).gameObject;
		var face = Img("FaceIcon", t).gameObject.AddComponent<FaceIconCtrl>();
		face.m_Sprite = Sprs("face", 4);
		// This pet animates; the menu detail pet is built still.
		gsm.m_SpriteAnimation = PetAnimation("Pet", t, true);
		return mc;
	}

	static void Farms(Transform canvas, GameObject panel)
	{
		// Reparented after Back is made, so the farm panel is drawn over Back.
		panel.transform.SetParent(canvas, false);
		var fp = panel.AddComponent<FarPanelCtrl>();
		var set = Ui("FarmSet", panel.transform).transform;
		Func<GameObject, FarCtrlBase>[] add = {
			g => g.AddComponent<FarCtrl01>(), g => g.AddComponent<FarCtrl02>(), g => g.AddComponent<FarCtrl03>(),
			g => g.AddComponent<FarCtrl04>(), g => g.AddComponent<FarCtrl05>(), g => g.AddComponent<FarCtrl06>(),
			g => g.AddComponent<FarCtrl07>(), g => g.AddComponent<FarCtrl08>(), g => g.AddComponent<FarCtrl09>(),
			g => g.AddComponent<FarCtrl10>(), g => g.AddComponent<FarCtrl11>(), g => g.AddComponent<FarCtrl12>(),
			g => g.AddComponent<FarCtrl13>() };
		// The add table has 13 entries, so GetUpgradeCntMax must not exceed 13. For example, i = 0
		// makes far01 with FarCtrl01.
		fp.m_FarGameObject = new GameObject[SaveLoadData.GetUpgradeCntMax()];
		for (int i = 0; i < fp.m_FarGameObject.Length; i++)
		{
			// Inactive in the scene: FarPanelCtrl.Awake switches them all on, Setup leaves only the current one.
			var f = Ui("far" + (i + 1).ToString("D2"), set, false);
			Img("Back", f.transform);
			add[i](f);
			fp.m_FarGameObject[i] = f;
		}
		var ft = fp.m_FarGameObject;
		// Only the first four farms get their extra parts, which relies on at least four farms
		// existing.
		var f1 = ft[0].GetComponent<FarCtrl01>();
		f1.m_Bard = Img("Bard", ft[0].transform).gameObject;
		var hatiue = Ui("Hatiue", ft[0].transform);
		foreach (var n in new[] { "ha00", "ha01", "kan" }) Img(n, hatiue.transform);
		hatiue.AddComponent<Far01HatiueAnime>();
		var f2 = ft[1].GetComponent<FarCtrl02>();
		f2.m_Bard = Img("Bard", ft[1].transform).gameObject;
		f2.m_Suisha = Img("Suisha", ft[1].transform).gameObject;
		var f3 = ft[2].GetComponent<FarCtrl03>();
		f3.m_kumo00 = Img("kumo00", ft[2].transform).gameObject;
		f3.m_kumo01 = Img("kumo01", ft[2].transform).gameObject;
		f3.m_track = Img("track", ft[2].transform).gameObject;
		f3.m_taiya = Img("taiya", ft[2].transform).gameObject;
		var f4 = ft[3].GetComponent<FarCtrl04>();
		var t4 = ft[3].transform;
		f4.m_kumo = Img("kumo", t4).gameObject;
		f4.m_kemuri00 = Img("kemuri00", t4).gameObject;
		f4.m_kemuri01 = Img("kemuri01", t4).gameObject;
		f4.m_kemuri10 = Img("kemuri10", t4).gameObject;
		f4.m_kemuri11 = Img("kemuri11", t4).gameObject;
		f4.m_fusha00 = Img("fusha00", t4).gameObject;
		f4.m_fusha01 = Img("fusha01", t4).gameObject;
		// Prev and Next are later siblings of FarmSet, so they draw over the farms.
		fp.m_ChengeBtF = Btn("PrevBtn", panel.transform, () => fp.ChangePanel(-1)).gameObject;
		fp.m_ChengeBtN = Btn("NextBtn", panel.transform, () => fp.ChangePanel(1)).gameObject;
	}

	// Debug canvas of the scene, left inactive (TestCanvas buttons open menus by index; DebugBtn toggles DebugDraw).
	static GameObject DebugCanvas(Transform ui, GameSceneManager gsm)
	{
		var g = CanvasGo("TestCanvas", ui, false);
		var tc = g.AddComponent<TestCanvas>();
		var scroll = Ui("Scroll", g.transform);
		tc.scrool = scroll.AddComponent<ScrollRect>();
		tc.LogText = Txt("LogText", scroll.transform);
		for (int i = 0; i < 4; i++)
		{
			int id = i;
			// Each test button calls OnTapTEstBtn(id) first, then the same MenuSetup row as the
			// menu open button with that index.
			AddCalls(Btn("TestBtn" + i, g.transform, () => tc.OnTapTEstBtn(id)), MenuSetup[id]);
		}
		Btn("DebugBtn", g.transform, () => gsm.OnDebug(0));
		return g;
	}

	static void Ads()
	{
		var root = Go("AdManager");
		var am = root.AddComponent<AdManager>();
		root.AddComponent<TriggerInfo>();
		var t = root.transform;
		// Android and iOS get the same identifiers throughout this method.
		am.AdMob = Go("AdMob", t).AddComponent<AdMob>();
		am.AdMob.Android_Banner_ID = am.AdMob.iOS_Banner_ID = "admob-banner";
		am.AdMob.Android_Interstitial_ID = am.AdMob.iOS_Interstitial_ID = "admob-interstitial";
		var nend = Go("Nendicon", t);
		am.Nendicon = nend.AddComponent<Nendicon>();
		Go("nendadicon_L", nend.transform).AddComponent<NendAdIcon>();
		Go("nendadicon_R", nend.transform).AddComponent<NendAdIcon>();
		am.Adcrops = Go("Adcrops", t).AddComponent<AdcropsListing>();
		am.UnityAds = Go("UnityAds", t).AddComponent<UnityAdsMovie>();
		am.UnityAds.Android_UnityAds_ID = am.UnityAds.iOS_UnityAds_ID = "unityads-game";
		var app = Go("AppPro", t);
		am.AppPro = app.AddComponent<VideoPlay>();
		am.AppProStart = app.AddComponent<StartUp>();
		am.AppPro.Android_RewardKey = am.AppPro.iOS_RewardKey = "appro-reward";
		am.AppProStart.Android_AppID = am.AppProStart.iOS_AppID = "appro-app";
		// The links run both ways: Trigger holds VideoPlay and StartUp, VideoPlay holds StartUp,
		// and StartUp holds Trigger.
		var trigger = Go("TriggerObject", t).AddComponent<Trigger>();
		trigger.Android_GuideID = trigger.iOS_GuideID = "appro-guide";
		trigger.videoPlay = am.AppPro;
		trigger.startUp = am.AppProStart;
		am.AppPro.startUp = am.AppProStart;
		am.AppProStart.trigger = trigger;
	}
}
