// The scenes that Unity's editor would hold, built in code and registered with the engine
// stand-in by name: the objects that each script's fields and look-ups need. Art is blank
// placeholders: images without pictures, sprites with a name only. Private [SerializeField]
// fields are set by name, as Unity's serializer sets them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when the engine loop loads that scene by name. It also gives the
/// console host Press and Describe, which reach the loaded screen through the handlers' static
/// Instance fields. The builders create only what the handlers' fields and look-ups need, and they
/// wire private serialized fields through Set.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The train page's price, coin, star, buy and play widgets sit otherwise only in private
	/// fields of TrainSelectionHandler, so BuildTrainSelection copies them here for Describe, which
	/// reads them only while TrainSelection is loaded.
	/// </summary>
	static Text trainCost, coins, stars;
	static Image buy, play;

	/// <summary>Registers the scene builders and loads the menu at the next frame.</summary>
	public static void Start()
	{
		// The builders sit in a dictionary keyed by scene name, so registering a name again
		// replaces its builder.
		EngineLoop.RegisterScene("MenuScene", BuildMenu);
		// The loading scene holds just its handler; the AsyncLevelLoadingAnim it looks up by name
		// is made only in BuildKeptObjects, during the first menu build.
		EngineLoop.RegisterScene("LoadingScene", () => Add<LoadingSceneHandler>("LoadingSceneHandler", null));
		EngineLoop.RegisterScene("TrainSelection", BuildTrainSelection);
		EngineLoop.RegisterScene("LevelSelection", BuildLevelSelection);
		// LoadLevel only marks the scene as pending; nothing is built until the first frame that
		// EngineLoop.Run executes.
		Application.LoadLevel("MenuScene");
	}

	/// <summary>Hands a button name to the loaded screen, as its buttons would; a button that is not interactable calls nothing.</summary>
	public static void Press(string button)
	{
		// Find skips inactive objects, so the name of a hidden button finds nothing, and the
		// implicit bool of Object leaves clicked null.
		GameObject pressed = GameObject.Find(button);
		Button clicked = pressed ? pressed.GetComponent<Button>() : null;
		// Only a found Button whose interactable is false blocks the press; a name with no active
		// object still reaches the scene's handler, which decides what to do with it.
		if (clicked && !clicked.interactable)
			Debug.Log(button + " is not interactable: nothing happens");
		else if (Application.loadedLevelName == "MenuScene")
			MenuPageHandler.Instance.OnButtonClick(button);
		else if (Application.loadedLevelName == "TrainSelection")
			TrainSelectionHandler.Instance.OnButtonClick(button);
		else
			Debug.Log("No buttons on " + Application.loadedLevelName);
	}

	/// <summary>One line of what the loaded screen shows.</summary>
	public static string Describe()
	{
		string scene = Application.loadedLevelName;
		// mMenuState is global, so every line shows the last state any handler set, whichever
		// scene is loaded.
		string line = scene + " | " + GlobalVariables.mMenuState;
		if (scene == "MenuScene")
		{
			MenuPageHandler h = MenuPageHandler.Instance;
			// Lists the shown pages in the order menu, settings, store, exit pop-up; the update
			// page is not listed.
			line += " | page: " + string.Join(", ", new[] { h._MenuPage, h._SettingsPage, h._StorePage, h._ExitPopUp }.Where(Shown).Select(p => p.name))
				+ " | remove-ads button " + (h._NoAdsBtn.enabled ? "shown" : "hidden") + " | sound icon " + h._SoundBtn.sprite.name;
			// The store arrows are described only while the store page itself passes Shown.
			if (Shown(h._StorePage))
				line += " | store arrows: " + (h.prev_btn.activeSelf ? "Prev " : "") + (h.Next_btn.activeSelf ? "Next" : "");
		}
		else if (scene == "TrainSelection")
		{
			TrainSelectionHandler h = TrainSelectionHandler.Instance;
			// i_CurrentTrainSelected counts from 0, so adding 1 gives the numbering of the Train1
			// to Train10 objects.
			line += " | train " + (GlobalVariables.i_CurrentTrainSelected + 1) + ": " + h.Train_name_txt.text + ", " + h.Train_pType_txt.text + ", " + h.Train_Guage_txt.text + ", " + h.Train_pOut_txt.text
				+ " | price " + trainCost.text + " | coins " + coins.text + " | stars " + stars.text
				+ " | active: " + string.Join(", ", new[] { buy, play }.Where(b => b.enabled).Select(b => b.name))
				+ (h._Shoppage.activeSelf ? " | store open" : "");
		}
		else if (scene == "LevelSelection")
		{
			// A level counts as open when its lock image is disabled; with a saved count of 3,
			// locks 0 to 2 are off and the line reads 3 of 35.
			line += " | levels open: " + Take2LevelList.instance._lockImages.Count(l => !l.enabled) + " of " + GlobalVariables.iTotalLevels;
		}
		return line;
	}

	static bool Shown(ButtonAnims page)
	{
		// A page counts as shown only when all three hold: its object is active in the hierarchy,
		// its canvas is enabled, and its x scale is above 0. Page starts every page at scale 0, so
		// none is shown until something scales it up.
		return page.gameObject.activeInHierarchy && page.GetComponent<Canvas>().enabled && page.transform.localScale.x > 0;
	}

	/// <summary>Once, in the first scene: the objects kept across scenes.</summary>
	static void BuildKeptObjects()
	{
		// Every service component shares one root object, so a DontDestroyOnLoad from any of their
		// Awakes keeps them all. SoundController's Awake reads the AudioSource on this same
		// object.
		GameObject services = new GameObject("Services");
		services.AddComponent<ExternalInterfaceHandler>();
		services.AddComponent<AudioSource>();
		services.AddComponent<SoundController>()._clickSound = new AudioClip { name = "click" };
		services.AddComponent<GameConfigs>();
		services.AddComponent<AchievementsHandler>();
		services.AddComponent<AndroidInApps>();
		services.AddComponent<GSConfig>();
		// The wheel starts inactive; LoadingSceneHandler asks this animation to show it before a
		// load and hide it afterwards.
		AsyncLevelLoadingAnim anim = Add<AsyncLevelLoadingAnim>("AsyncLevelLoadingAnim", null);
		anim.wheel = Add<Image>("Wheel", anim.transform).gameObject;
		anim.wheel.SetActive(false);
	}

	static void BuildMenu()
	{
		// Instance is set in ExternalInterfaceHandler's Awake, which runs right after the first
		// menu build. Later menu loads therefore skip this and reuse the kept objects.
		if (!ExternalInterfaceHandler.Instance)
			BuildKeptObjects();
		MenuPageHandler h = Add<MenuPageHandler>("MenuPageHandler", null);
		h._cameraScr = Add<MenuPageCamera>("MenuPageCamera", null);
		// ChangeCamera enables only the camera at its index: 0 is the menu camera and 1 the
		// settings-and-store camera.
		h._cameraScr._cameras = new[] { Add<Camera>("MenuCamera", null), Add<Camera>("SettingsAndStoreCamera", null) };
		h._cameraScr._fadeImage = Fade();
		h._MenuPage = Page("MenuPage", null, true);
		// Only the settings page starts with its canvas disabled, so Shown stays false for it
		// until that canvas is enabled, whatever its scale.
		h._SettingsPage = Page("SettingsPage", null, false);
		h._StorePage = Page("StorePage", null, true);
		h._ExitPopUp = Page("ExitPopUp", null, true);
		h._UpdatePage = Page("UpdatePage", null, true);
		h._NoAdsBtn = Button("RemoveAds", h._MenuPage.transform);
		h._GPGSSignInBtn = Button("SignIn", h._MenuPage.transform);
		h._GPGSSpr = new[] { new Sprite { name = "SignedIn" } };
		h._SoundBtn = Button("Sounds", h._SettingsPage.transform);
		h._SoundSpr = new[] { new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" } };
		// Private serialized fields can only be reached by name through Set.
		Set(h, "_SettingsBG", Add<Image>("SettingsBG", h._SettingsPage.transform));
		Set(h, "_PromoButton", Button("Promo", h._SettingsPage.transform));
		// The out arguments fill the handler's two arrow fields with the store's PrevStore and
		// NextStore buttons.
		h.contentViewer = StoreContent(h._StorePage.transform, out h.prev_btn, out h.Next_btn);
	}

	static void BuildTrainSelection()
	{
		TrainSelectionHandler h = Add<TrainSelectionHandler>("TrainSelectionHandler", null);
		h._cameraScr = Add<TrainSelectionCamera>("TrainSelectionCamera", null);
		h._cameraScr.gameObject.AddComponent<Camera>();
		h._cameraScr._fadeImage = Fade();
		h._centerPos = Node("CenterPos", null).transform;
		h._CenterRotatingBase = Add<CenterBaseRotation>("CenterRotatingBase", null).transform;
		// With its component disabled, the base neither turns in Update nor gets its Start until
		// it is enabled.
		h._CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled = false;
		h._selectionTrainScrs = new SelectionTrainScript[GlobalVariables.iTotalTrainsAvalaiable];
		for (int i = 0; i < h._selectionTrainScrs.Length; i++)
		{
			SelectionTrainScript train = h._selectionTrainScrs[i] = Add<SelectionTrainScript>("Train" + (i + 1), null);
			// Ten trains at 36 degrees each fill the circle; for example, Train4 sits at 108.
			train.mf_AngleForTrain = i * 36;
			// Trains stand at x = 0, 20, …, 180 and z = 30; SelectionTrainScript.Awake stores this
			// as the position that ResetToOriginalPos restores.
			train.transform.position = new Vector3(i * 20, 0, 30);
			train.TrainFrontViewCameraPos = Node("FrontViewCameraPos", train.transform).transform;
			// For Train2 this puts the front-view point at world (20, 3, 45) and the engine at
			// (20, 1, 35), so the camera's LookAt faces back along z.
			train.TrainFrontViewCameraPos.localPosition = new Vector3(0, 3, 15);
			train.TrainEngineTarget = Node("Engine", train.transform).transform;
			train.TrainEngineTarget.localPosition = new Vector3(0, 1, 5);
		}

		h._trainselectionpage = Node("TrainSelectionPage", null);
		h._TrainSelectionUI = Page("TrainSelectionUI", h._trainselectionpage.transform, true);
		h._sharepop = Page("SharePopUp", h._trainselectionpage.transform, true);
		h._UnlockPopUp = Page("UnlockPopUp", h._trainselectionpage.transform, true);
		// While the pop-up is inactive, Find, FindWithTag and the engine loop skip it and its
		// children, and its Awake waits until it is activated.
		h._UnlockPopUp.gameObject.SetActive(false);
		Transform ui = h._TrainSelectionUI.transform;
		h._NextButton = Button("Next", ui);
		h._PrevButton = Button("Prev", ui);
		h.Train_name_txt = Add<Text>("TrainName", ui);
		h.Train_pType_txt = Add<Text>("TrainType", ui);
		h.Train_Guage_txt = Add<Text>("TrainGauge", ui);
		h.Train_pOut_txt = Add<Text>("TrainOutput", ui);
		h.sharePop_txt = Add<Text>("ShareText", h._sharepop.transform);
		h.FreeCashText = Add<Text>("FreeCashText", ui);
		h._fconnect_btn = Button("fconnect", ui).gameObject;
		h.freeCash_btn = Button("freeCash", ui).gameObject;
		// The assignments inside these calls also store the widgets in the static fields that
		// Describe reads.
		Set(h, "_gPlayButton", play = Button("Play", ui));
		Set(h, "_gBuyButton", buy = Button("Buy", ui));
		Set(h, "_gBuyText", Add<Text>("BuyText", buy.transform));
		Set(h, "_gPriceTag", Add<Image>("PriceTag", ui));
		Set(h, "_tTrainCost", trainCost = Add<Text>("TrainCost", ui));
		Set(h, "_tAvaliableCoinCount", coins = Add<Text>("Coins", ui));
		Set(h, "_tAvaliableStarCount", stars = Add<Text>("Stars", ui));
		Set(h, "_gUnlockAllTrainButton", Button("UnlockAllTrainsButton", ui));
		Set(h, "_AllTrainsText", Add<Text>("AllTrainsText", h._UnlockPopUp.transform));

		h._Shoppage = Node("ShopCanvas", null);
		// Its CheckButtonVisibility hides the store's tagged buttons for whatever is already
		// owned.
		h._Shoppage.AddComponent<ButtonVisibilityForShopAndChangeText>();
		h._ShopPage = Page("ShopPage", h._Shoppage.transform, true);
		h.contentViewer = StoreContent(h._ShopPage.transform, out h.prev_btn, out h.Next_btn);
		// GetComponent returns the RectTransform that StoreContent added; the object's transform
		// property stays the Transform made with the object.
		Set(h, "_scrollContent", h.contentViewer.GetComponent<RectTransform>());
	}

	static void BuildLevelSelection()
	{
		Add<LevelSelectionHandler>("LevelSelectionHandler", null);
		Take2LevelList list = Add<Take2LevelList>("LevelList", null);
		// Level i gets the node Level i with a Lock image child, stored at index i − 1.
		// ResetButtonBasedonUnlocked relies on that order when it enables the locks from the saved
		// count upwards.
		list._lockImages = Enumerable.Range(1, GlobalVariables.iTotalLevels).Select(i => Add<Image>("Lock", Node("Level" + i, list.transform).transform)).ToArray();
	}

	/// <summary>A store's sliding content with its page arrows and its store buttons, tagged.</summary>
	static GameObject StoreContent(Transform store, out GameObject prev, out GameObject next)
	{
		GameObject content = Node("StoreContent", store);
		content.AddComponent<RectTransform>();
		prev = Button("PrevStore", store).gameObject;
		next = Button("NextStore", store).gameObject;
		// These five tags are the ones that CheckButtonVisibility looks up; each button gets its
		// own label in _text.
		foreach (string tag in new[] { "AdsText", "GPGSSignIn", "UnlockAllLevels", "UnlockAllTrains", "UnlockAllTrainsAndLevels" })
		{
			Image button = Button(tag, content.transform);
			button.gameObject.tag = tag;
			button.gameObject.AddComponent<ButtonVisibilityForShopAndChangeText>()._text = Add<Text>("Label", button.transform);
		}
		return content;
	}

	static GameObject Node(string name, Transform parent)
	{
		// A new object sits at the world origin, and SetParent keeps that world position. Under
		// Train2 at (20, 0, 30), a child therefore starts at local (−20, 0, −30) until its
		// localPosition is set.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Node(name, parent).AddComponent<T>();
	}

	static Image Button(string name, Transform parent)
	{
		// Press finds the Button component on this object, and Describe reads the Image's enabled
		// flag.
		Image image = Add<Image>(name, parent);
		image.gameObject.AddComponent<Button>();
		return image;
	}

	/// <summary>A page with its canvas, hidden (scaled to 0) until its ButtonAnims brings it in.</summary>
	static ButtonAnims Page(string name, Transform parent, bool canvasEnabled)
	{
		GameObject page = Node(name, parent);
		page.AddComponent<Canvas>().enabled = canvasEnabled;
		// All pages start at zero scale, so none is shown until something scales it.
		page.transform.localScale = new Vector3(0, 0, 0);
		return page.AddComponent<ButtonAnims>();
	}

	/// <summary>A full-screen image, clear until a fade to loading.</summary>
	static Image Fade()
	{
		Image fade = Add<Image>("Fade", null);
		// Alpha 0 keeps the image clear; FadeToLoading raises alpha to 1 over half a second.
		fade.color = new Color(0, 0, 0, 0);
		return fade;
	}

	static void Set(object target, string field, object value)
	{
		// GetField returns null for a misspelt or public name, and calling SetValue on that null
		// throws, so each name must match a private instance field of the handler's own type.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
