/*
 * One entry in the user edit list. A click hands this GameObject to the EditUsers component on the
 * object named "editUserDialog". UserChosen recolours the entry: the matching ID turns yellow in
 * every button state, and any other ID gets a white default with warm hover and pressed tints.
 */
using UnityEngine;

public class UserEditLabel : MonoBehaviour
{
    #region Inspector 

    public int ourID;
    #endregion

    #region Variables

    private EditUsers userEditor;
    #endregion
   
    #region Functions

    void UserChosen(int ID)
    {
        if (ID == ourID)
        {
            TweenColor ourTween = GetComponent<TweenColor>();
            // The colour tween is stopped first so it does not overwrite the colours set below.
            if (ourTween)
            {
                ourTween.enabled = false;
            }
            GetComponent<UIButton>().defaultColor = new Color32(220, 225, 0,255);
            GetComponent<UIButton>().pressed = new Color32(220, 225, 0,255);
            GetComponent<UIButton>().hover = new Color32(220, 225, 0,255);
            GetComponent<UILabel>().color = new Color32(220, 225, 0,255);
        }
        else
        {            
            TweenColor ourTween = GetComponent<TweenColor>();
            if (ourTween)
            {
                ourTween.enabled = false;
            }

            GetComponent<UIButton>().hover = new Color32(255, 200, 150,255);
            GetComponent<UIButton>().pressed = new Color32(183, 163, 123,255);
            GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255,255);
            GetComponent<UILabel>().color = new Color32(255, 255, 255,255);
            GetComponent<UILabel>().UpdateNGUIText();
        }
    }
    void OnClick()
    {
        userEditor.UserClicked(gameObject);
    }
    #endregion

    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {
        // Found by object name once in Start; OnClick needs it, so a click before Start runs has
        // no editor to report to.
        userEditor = GameObject.Find("editUserDialog").GetComponent<EditUsers>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion        
}
