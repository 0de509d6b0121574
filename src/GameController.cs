/*
 * Drives navigation between zoom views in a scene. SetZoom hides the current view, pushes it and
 * its camera position and size onto three stacks, then shows the new view and can move and resize
 * the orthographic camera from a ZoomZone. BackToMainZoom resets the view being left, pops all
 * three stacks together and restores the camera. The back button shows while any view remains
 * stacked. The class also holds the selected inventory item and the combination list that
 * inventory scripts read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
    #region Fields
    public GameObject mainZoom;
    public UIController controllerUI;
    public InventoryController inventoryController;

    private GameObject _currentZoom;
    /// <summary>
    /// The three stacks stay at the same depth because every push in SetZoom and every pop in
    /// BackToMainZoom touches all of them.
    /// </summary>
    private Stack<GameObject> _zoomStack = new Stack<GameObject>();

    private Stack<float> _cameraSizeStack = new Stack<float>();
    private Stack<Vector2> _cameraPosStack = new Stack<Vector2>();

    private float _currentCameraSize;
    private Vector2 _currentCameraPos;

    public Sprite selectedItemIcon;
    public InventoryItem selectedItem;

    public List<ItemCombination> combinations;
    #endregion
    #region Unity
    // Use this for initialization
    void Awake () {
        // Runs in Awake so the scene type and the sound pool are set before any Start method runs.
        Singleton<Config>.Instance.CurrentScene = EscapeScene.Game;
        Singleton<SoundPull>.Instance.Init();

    }
    void Start () {
        // The first SetZoom finds no current view, so nothing is pushed and mainZoom becomes the
        // bottom view.
        SetZoom(mainZoom);
         if (!Purchaser.DisableAds.bought && !Purchaser.VIPPack.bought)
            Singleton<MelvedexAdsManager>.Instance.SetBannerVisible(true);

    }
	
	// Update is called once per frame
	void Update () {
		
	}
    #endregion
    #region Public

    public void SetZoom(GameObject zoom, ZoomZone zoomZone = null)
    {
        if (_currentZoom != null)
        {
            _currentZoom.SetActive(false);
            _zoomStack.Push(_currentZoom);
            controllerUI.backButton.gameObject.SetActive(true);
            
            _cameraPosStack.Push(_currentCameraPos);
            // A size of zero means no size has been recorded yet, so the camera's live size is
            // pushed instead.
            if (_currentCameraSize == 0)  //установка камеры
                _cameraSizeStack.Push(Camera.main.orthographicSize);
            else
                _cameraSizeStack.Push(_currentCameraSize);
                          
        }
        _currentZoom = zoom;
        if (zoomZone != null)
        {
            // A zero size or zero position in a ZoomZone keeps the camera's current value. That
            // value is still recorded, so a later return restores it.
            if (zoomZone.CameraSize != 0.0f)
            {
                Camera.main.orthographicSize = zoomZone.CameraSize;              
                _currentCameraSize = zoomZone.CameraSize;                
            }
            else
            {
                _currentCameraSize = Camera.main.orthographicSize;
            }
            if (zoomZone.CameraPos != Vector2.zero)
            {
                Vector3 pos = zoomZone.CameraPos;
                // CameraPos is only 2D, so z is pinned to -1 when it is applied to the camera.
                pos.z = -1.0f;
                Camera.main.transform.position = pos;
                _currentCameraPos = zoomZone.CameraPos;
            }
            else
            {
                _currentCameraPos = Camera.main.transform.position;
            }

        }
        else
        {
            _currentCameraSize = Camera.main.orthographicSize;
            _currentCameraPos = Camera.main.transform.position;
        }
        zoom.SetActive(true);
    }

    public void BackToMainZoom()
    {
        _currentZoom.SetActive(false);
        ResetPuzzle(); //удалить, если нужен возврат к головоломке на том же месте
        // Popping an empty stack throws, so this needs at least one SetZoom after the first. The
        // back button is hidden whenever the stack is empty.
        _currentZoom = _zoomStack.Pop();
        _currentZoom.SetActive(true);

        _currentCameraPos = _cameraPosStack.Pop();
        Vector3 pos = _currentCameraPos;
        pos.z = -1.0f;
        Camera.main.transform.position = pos;

        _currentCameraSize = _cameraSizeStack.Pop();
        Camera.main.orthographicSize = _currentCameraSize;

        if (_zoomStack.Count != 0)
            controllerUI.backButton.gameObject.SetActive(true);
        else
            controllerUI.backButton.gameObject.SetActive(false);
    }
    #endregion

    #region Private
    private void ResetPuzzle()
    {
        // Only components on the zoom root itself are reset, not components on its children, so
        // that puzzle starts over when revisited.
        IResetable[] resetables = _currentZoom.GetComponents<IResetable>();  //можно использовать GetComponentsInChildren, если один зум зона, но несколько зумов внутри
        foreach (var resetable in resetables)
        {
            if (resetable != null)
                resetable.Reset();    //сброс раздела головоломки к изначалу
        }     
    }

    #endregion
}
