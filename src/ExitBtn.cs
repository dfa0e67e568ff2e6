/*
 * Opens an exit view when the button is touched: it spawns a copy of the exitView prefab, adds
 * ExitViewMode to the app's UI view flags, announces the view to any showUIView listener, then
 * places the copy in front of the main camera. Touches are refused while a UI view is already
 * shown or widgets are locked.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ExitBtn : ButtonWidget
{
    [FullInspector.InspectorCategory("Action")]
	public string uriAudioObject;

    [FullInspector.InspectorDivider]
    [FullInspector.InspectorCategory("Action")]
    public MageAppUIViewMode ExitViewMode;

	[FullInspector.InspectorCategory("Action")]
	public GameObject exitView;

    private Renderer _widgetRenderer;

    [FullInspector.InspectorComment("Время в сек. через которое запускается музыка при первом старте сцены")]
	[FullInspector.InspectorCategory("Action")]
	public float delayStartAudio = 0.5f;
    
    [FullInspector.InspectorCategory("Action")]
    public float pauseTimeWait = 15f;
    
    int _mode = 1;
    static AudioSource _audio = null;
    static bool isFirstRun = true;
    
    static DateTime _startTime = DateTime.Now;
    /// <summary>
    /// True while any UI view is shown or widgets are locked.
    /// </summary>
    protected override bool DoBreakTouch()
    {
        return AppState.instance.IsShowUIView ||
            AppState.instance.lockWidgets;
    }

    /// <summary>
    /// True only when the shared AudioSource and _widgetRenderer both exist and the clip has a
    /// non-empty name.
    /// </summary>
    bool PreparedAudio
    {
        get
        {
            if (_audio == null || _widgetRenderer == null) return false;
            if (_audio.clip == null) return false;
            if (string.IsNullOrEmpty(_audio.clip.name)) return false;

            return true;
        }
    }

    protected override void DoTouch()
    {
        Debug.Log("exit");
        
        var exitview = GameObject.Instantiate(exitView);
            
        // The OR adds the flag and keeps any modes already set.
        AppState.instance.UIViewMode |= ExitViewMode;

        // The broadcast is skipped when no listener is registered for showUIView.
        if (Messenger.eventTable.ContainsKey(AppState.EventTypes.showUIView))
            Messenger.Broadcast(AppState.EventTypes.showUIView, ExitViewMode, true);

            // The offset is along world forward, not the camera's facing: a camera at (0,1,-10)
            // puts the view at (0,1,0).
            exitview.transform.position = Camera.main.transform.position + Vector3.forward * 10f;
        }

        protected override void DoStart()
        {
        }
    }
