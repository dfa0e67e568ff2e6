// The scene the engine would load for the scripts, built in code: the stand-in player has no
// scene files. It holds no logic of the app; the scripts in src/ do all the work.
using System.Collections.Generic;
using UnityEngine;

public static class AppScene
{
	// Every object built, by name: the engine's own Find sees active objects only.
	public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public static void Build()
	{
		objects.Clear();
		var camera = Make("MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 1, 0);
		var arCamera = Make("ARCamera");
		arCamera.AddComponent<Camera>();

		var appState = Make("AppState");
		var gate = Player.Prefab("parentalGateUIView_L");
		gate.AddComponent<ParentalGateView>();
		appState.AddComponent<AppState>().parentalGateSvc.uiViewPrefab = gate;
		var domains = Make("AppDomainController");
		domains.AddComponent<AppDomainController>();
		var push = Make("AppPushController");
		push.AddComponent<AppPushController>();
		var scene = new List<GameObject> { camera, appState, domains, push };

		foreach (var appKey in AppSettings.instance.appDomain.Keys)
		{
			var link = Make("link_" + appKey);
			var button = link.AddComponent<OpenAppLinkButton>();
			button.appKey = appKey;
			button.localAppLink = Make(appKey + "_local", link.transform);
			button.storeAppLink = Make(appKey + "_store", link.transform);
			scene.Add(link);
		}

		var exitView = Player.Prefab("exitUIView");
		Make("Close", exitView.transform).AddComponent<CloseUIView>().viewMode = MageAppUIViewMode.ExitView;
		var exit = Make("button_exit");
		var exitBtn = exit.AddComponent<ExitBtn>();
		exitBtn.exitView = exitView;
		exitBtn.ExitViewMode = MageAppUIViewMode.ExitView;
		var back = Make("UIViewRecognizer");
		var recognizer = back.AddComponent<UIViewRecognizer>();
		recognizer.exitView = exitView;
		recognizer.ExitViewMode = MageAppUIViewMode.ExitView;

		var yoyo = Make("yoyo");
		yoyo.transform.position = new Vector3(300, -800, 1568);
		var hutui = Make("hutui");
		var guide = Make("Yingdao");
		guide.AddComponent<AudioSource>();
		var tour = guide.AddComponent<Yingdao>();
		tour.yingdaoAudio = new AudioClip[7];
		for (int j = 0; j < 7; j++)
			tour.yingdaoAudio[j] = AudioClip.Create("yingdao_" + j, 3 * 8000, 1, 8000, false);
		tour.yoyo = yoyo.AddComponent<Animator>();
		tour.camera1 = camera;
		tour.hutui = hutui;

		var gui = Make("GUI");
		var chooser = gui.AddComponent<Melrovik_ChooseAR>();
		chooser.arCamera = arCamera;
		chooser.normalCamera = camera;
		var bird = Make("button_bird_passive");
		bird.AddComponent<MiniPackSelect>().packName = "bird";
		scene.AddRange(new[] { exit, back, yoyo, hutui, guide, gui, bird });

		// Shown by other parts of the app; here by the host's show command.
		Make("btn_close", Make("AboutMelrovik(Clone)").transform).AddComponent<CloseAboutUIView>();
		Make("Close", Make("infoUIViewLite(Clone)").transform).AddComponent<CloseUIView>();
		Make("Close", Make("infoUIView(Clone)").transform).AddComponent<CloseUIView>();
		Make("01_button:home");
		Make("AnimDrawGUI_New");

		// The scene loads: its objects wake in order.
		foreach (var go in scene) go.SetActive(true);
	}

	// A root starts inactive, so that it wakes only once it is set up, as it does in a loaded scene.
	static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		go.transform.parent = parent;
		objects.TryAdd(name, go);
		return go;
	}
}
