/*
 * Handles the Escape key by closing whichever known popup is open, checked in a fixed priority
 * order, and otherwise sends a home-button event or asks the Android activity to exit the game.
 * Awake subscribes OnCloseUIView so close messages clear this view's bit from the shared AppState
 * mode. CloseView presses the close button of the exitView clone and starts a short cooldown, and
 * Update ignores Escape until that cooldown ends. Start caches _appState, which CloseView reads.
 */
using UnityEngine;


public class UIViewRecognizer : MonoBehaviour
{
    public string cpUIViewName = "CPUIViewControl";
    public string pgUIViewName = "parentalGateUIView_L(Clone)";
    public GameObject exitView;
    public MageAppUIViewMode ExitViewMode;
    AppState _appState;
    bool _destroyingView;
    GameObject _obj;
    OpenUIView _exitView;
    float _timeClose;

    /// <summary>
    /// Does nothing while the cross-promotion or parental-gate bit is set, even if other bits are
    /// also set. If the clone has no CloseUIView it returns early, but if the clone is missing it
    /// still plays the click and starts the cooldown.
    /// </summary>
    void CloseView()
    {
        Debug.Log("走到了CloseView");
        if ((_appState.UIViewMode & MageAppUIViewMode.CrossPromotionView)== MageAppUIViewMode.CrossPromotionView)
        {
            Debug.Log("走到了_appState.UIViewMode & MageAppUIViewMode.CrossPromotionView) == MageAppUIViewMode.CrossPromotionView");
			return;
		}
        // Unity names instantiated prefabs with a "(Clone)" suffix, so the search uses the prefab
        // name plus that suffix.
        string objName = exitView.name + "(Clone)";
        if ((_appState.UIViewMode & MageAppUIViewMode.ParentalGateView) == MageAppUIViewMode.ParentalGateView)
        {
             return;
        }

        _obj = GameObject.Find(objName);
        if (_obj != null)
        {
            //获取关闭按钮
            CloseUIView btnClose =_obj.GetComponentInChildren<CloseUIView> ();
            if (btnClose == null)
            {
                return;
            }
            // Calls DoTouch by method name through Invoke, with zero delay.
            btnClose.Invoke("DoTouch", 0);
        }
        MgAudioHelper.Click(1.0f);
        // Starts the cooldown that Update checks before it handles the next Escape press.
        _destroyingView = true;
        _timeClose = Time.time;
    }
	void OnBreakCloseUIView(MageAppUIViewMode mode){
		
	}
    void Awake()
    {
        //增加一个消息过滤器添加方法
        Debug.Log("出现Awake");
        Messenger.AddListener<MageAppUIViewMode>(AppState.EventTypes.closeUIView, OnCloseUIView);
    }

    void Start()
    {
        // The instance is read again in OnCloseUIView because that message can arrive before Start
        // runs.
        _appState = AppState.instance;
        _exitView = this.GetComponent<OpenUIView>();
		GameObject.Find("button_bird_passive").GetComponent<MiniPackSelect>().DoSelectPack();
    }

    void Update()
    {
        if (_destroyingView)
        {
            // A destroyed GameObject compares equal to null in Unity, so the cooldown ends early
            // once the view is gone. For example, after a close at time 5.0, a press at 5.6 is
            // ignored if the view still exists.
            if (_obj == null || Time.time - _timeClose > 1.0f)
            {
                _destroyingView = false;
                _obj = null;
            }
            return;
        }
		//判断当前是否点击了ESC键
		if (Input.GetKeyUp(KeyCode.Escape))
		{
            Debug.Log("点击了退出按钮");
			// Escape is ignored while the Yingdao audio source is playing.
			if(GameObject.Find("Yingdao").GetComponent<AudioSource>().isPlaying) 
			{
				//判断录音是否在播放
				return;
			}
            // The first match returns. Checks run in order: About, infoUIViewLite, infoUIView, AR
            // camera, exitView clone, any UIViewMode, home button, then exit.
            if (GameObject.Find("AboutMelrovik(Clone)") != null)
            {
                Debug.Log("走到了AboutMelrovik(Clone)!= null");

                Debug.Log("走到了AboutMelrovik FindChild btn_close 1111:" + GameObject.Find("AboutMelrovik(Clone)").FindChild("btn_close"));
               
                GameObject.Find("AboutMelrovik(Clone)").FindChild("btn_close").GetComponentInChildren<CloseAboutUIView>().Invoke("DoTouch", 0);
                Debug.Log("走到了AboutMelrovik FindChild btn_close 2222:" + GameObject.Find("AboutMelrovik(Clone)").FindChild("btn_close"));

                return;
            }
            else if (GameObject.Find("infoUIViewLite(Clone)") != null)
            {
                Debug.Log("走到了GameObject.Find infoUIViewLite(Clone) != null");
                GameObject.Find("infoUIViewLite(Clone)").FindChild("Close").GetComponentInChildren<CloseUIView>().Invoke("DoTouch", 0);
                return;
            }
            else if (GameObject.Find("infoUIView(Clone)") != null)
			{

                Debug.Log("走到了GameObject.FindinfoUIView(Clone) != null");
                GameObject.Find("infoUIView(Clone)").FindChild("Close").GetComponentInChildren<CloseUIView>().Invoke("DoTouch", 0);
                return;
            }
            
            else if (Melrovik_ChooseAR.Is_ARCamera)
            {
                GameObject obj = GameObject.Find("GUI");

                Melrovik_ChooseAR melrovik_ChooseAR = obj.GetComponent<Melrovik_ChooseAR>();
                melrovik_ChooseAR.ChooseAR();
                return;
            }
            if (GameObject.Find(exitView.name + "(Clone)") != null)
			{
                Debug.Log("走到了GameObject.Find(exitView.name Clone != null");

                GameObject.Find(exitView.name + "(Clone)").FindChild ("Close").GetComponent<CloseUIView> ().Invoke ("DoTouch", 0);//按键Esc调用相应关闭方法
				return;
			}
			// This is reached only when no exitView clone was found, so CloseView plays the click
			// and starts the cooldown without pressing a button.
			if (_appState.UIViewMode != MageAppUIViewMode.None)
			{
                if (ButtonWidget.countTouchInProcess <= 0)
                {
                    Debug.Log("走到了ButtonWidget.countTouchInProcess <= 0");

                }
				CloseView();
				return;
			}
			
			if (GameObject.Find("01_button:home")!=null && GameObject.Find("01_button:home").activeInHierarchy)
			{
				// Broadcasts only when the event table already has this key.
				if(Messenger.eventTable.ContainsKey("Esc_Button_Home"))
				{
					Messenger.Broadcast("Esc_Button_Home");
				}
				return;
			}
			Debug.Log("出现sdk自带退出界面");
			// Last resort, which calls exitGame on the current Unity Android activity through JNI.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("exitGame");
		}
	}
    void OnCloseUIView(MageAppUIViewMode mode)
    {
        //如果模式不一样，不关
        if (mode != ExitViewMode)
            return;
        _appState = AppState.instance;
        _appState.UIViewMode &= ~ExitViewMode;
    }
    void OnDestroy()
    {
        // Drops the cached references when the component is destroyed.
        _appState = null;
        _exitView = null;
        _obj = null;
    }
}
