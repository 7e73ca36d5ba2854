/*
 * Drives one level pin on the map: its state sets the sprite alpha, hover scaling and a pulsing
 * tween, and a click either selects the level or changes scene. A MapSection assigns parent and
 * calls SetState. Clicking an active pin saves the chosen level and asks that section to refresh
 * every pin, which moves the current state to this pin.
 */
using UnityEngine;
using Holoville.HOTween;

public class LevelPin : MonoBehaviour
{
    public int LevelNumber;
    public UILabel ToolTip;
    public MapSection parent;

    public ScreenFlow.Scenes CurrentScene;
    public ScreenFlow.Scenes TargetScene;
    public enum PinState
    {
        currentPin,
        activePin,
        inactivePin,
        lockedPin
    }

    UISprite _mySprite;
    private UISprite mySprite
    {
        get 
        { 
            if(_mySprite == null) 
                _mySprite = GetComponent<UISprite>(); 
            return _mySprite;
        }
    }

    Tweener myTweener;

    /// <summary>
    /// Stays currentPin until SetState is first called.
    /// </summary>
    PinState cState = PinState.currentPin;
    
    bool IsPinActive
    {
        get
        {
            // Tooltips appear on hover only for current and active pins.
            return ((cState == PinState.activePin)||(cState == PinState.currentPin));
        }
    }

    public void SetState(PinState nState)
    {
        cState = nState;

        // Any running pulse is killed and the scale reset before the new state applies, so a pin
        // leaving currentPin does not stay enlarged or keep pulsing.
        if(myTweener != null)
        {
            myTweener.Kill();
            myTweener = null;
            transform.localScale = Vector3.one; 
        }

        if(cState == PinState.currentPin)
        {
            // With -1 loops and Yoyo, the scale swings between 1 and 1.5 every half second until
            // the next SetState kills it.
            myTweener = HOTween.To(transform, 0.5f, new TweenParms()
                                                    .Prop("localScale",  Vector3.one*1.5f)
                                                    .Ease(EaseType.EaseInSine)
                                                    .Loops( -1, LoopType.Yoyo ));
            mySprite.alpha = 1.0f;
            // Hover scaling is switched off so it does not fight the pulse tween over localScale.
            GetComponent<UIButtonScale>().enabled = false;
            // Sent down from the grandparent, so a SelectedLevelCursor in that hierarchy moves
            // onto this pin.
            transform.parent.parent.BroadcastMessage("SetCurrentPin", mySprite.transform);
        }
        else if(cState == PinState.activePin)
        {
            mySprite.alpha = 0.8f;
            GetComponent<UIButtonScale>().enabled = true;
        }
        else if(cState == PinState.inactivePin)
        {
            mySprite.alpha = 0.3f;
            GetComponent<UIButtonScale>().enabled = false;
        }
        else if(cState == PinState.lockedPin)
        {
            mySprite.alpha = 0f;
            GetComponent<UIButtonScale>().enabled = false;
        }
    }

    void StartHover()
    {
        if(ToolTip != null)
        {
            TweenAlpha.Begin(ToolTip.gameObject, 0.3f, 1.0f);
        }
    }

    void EndHover()
    {
        if(ToolTip != null)
        {
            TweenAlpha.Begin(ToolTip.gameObject, 0.3f, 0.0f);
        }
    }

    void OnHover(bool isOver)
    {
        if(isOver && IsPinActive)
            StartHover();
        else
            EndHover();
    }

    void OnClick()
    {
        // Only activePin selects a level; current, inactive and locked pins fall to the else
        // branch and open TargetScene.
        if(cState == PinState.activePin)
        {
            Databases.instance.playerManager.CurrentUser.SetCurrentLevel(LevelNumber);
            Databases.instance.playerManager.Save(false);
            parent.OnPinUpdated();
        }
        else
        {
            UICamera.currentTouch = null;
            ScreenFlow.GotoScene(TargetScene, CurrentScene);
        }
        SoundManager.PlaySFX("UI_ButtonPress");
    }

    private void Awake()
    {
        // Added in Awake so that SetState, which calls GetComponent<UIButtonScale>, finds it;
        // hover grows the pin to 1.5 times its size over 0.1 seconds.
        UIButtonScale hoverLightup = gameObject.AddComponent<UIButtonScale>();
        hoverLightup.hover = Vector3.one *1.5f;
        hoverLightup.duration = 0.1f;
    }

    void Start ()
    {
        if(ToolTip != null)
        {
            ToolTip.alpha = 0.0f;
        }
    }

    void Update ()
    {
    }
}
