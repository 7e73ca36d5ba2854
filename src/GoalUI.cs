/*
 * Shows one level goal as an icon with an "x N" count, kept in step by the goal's onChanged and
 * onCompleted events that SetGoal subscribes to. A null goal hides every child and marks the slot
 * unused, and IsComplete then reports true, so empty slots never hold back the all-goals check. On
 * completion it spawns a particle effect under itself and plays a success sound.
 */
using System;
using UnityEngine;

public class GoalUI : MonoBehaviour
{
    public ParticleSystem onCompleteParticles;
    public UISprite goalImage;

    private bool _isComplete = false;
    public bool IsComplete { get { return _isComplete || !goalIsUsed; } }
    private int _count;

    private bool goalIsUsed = false;

    private int count
    {
        get { return _count; }
        set
        {
            _count = value;
            // The label is rewritten on every assignment, e.g. 7 shows "x 7"; m_MyLabel is filled
            // in Start, so this setter relies on Start having run first.
            m_MyLabel.text = string.Format("x {0}", _count);
        }
    }


    private UILabel m_MyLabel;

    // Use this for initialization
    private void Start()
    {
        m_MyLabel = GetComponentInChildren<UILabel>();
    }

    public void SetGoal(M3GameLevel.GoalData goalData)

    {
        if (goalData != null)
        {
            goalData.onChanged += onUpdated;
            goalData.onCompleted += onCompleted;

            goalImage.spriteName = getGoalSpriteImageName(goalData);
            goalImage.MakePixelPerfect();
            // Called once directly so the label shows the current count before any onChanged event
            // fires.
            onUpdated(goalData);
            goalIsUsed = true;

        }
        else
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
            goalIsUsed = false;
        }
    }

    private string getGoalSpriteImageName(M3GameLevel.GoalData goalData)
    {
        if (goalData.Type == M3GameLevel.GoalData.GoalType.Collect)
        {
            // Collect goals show whichever sprite is currently drawn on the goal's Target, read
            // from its tk2dSprite.
            tk2dSprite tileSprite = goalData.Target.GetComponent<tk2dSprite>();
            return tileSprite.CurrentSprite.name;
        }
        else if (goalData.Type == M3GameLevel.GoalData.GoalType.Sand)
        {

            // Sand goals always use the sand tile sprite.
            return "Sand1";
        }
        Debug.LogError("Invalid goal type");
        return string.Empty;
    }

    private void onUpdated(M3GameLevel.GoalData goalData)
    {

        count = goalData.Count;
    }

    private void onCompleted(M3GameLevel.GoalData goalData)
    {
        _isComplete = true;
        var particles = Instantiate(onCompleteParticles, transform.position, Quaternion.identity) as ParticleSystem;

        particles.gameObject.layer = gameObject.layer;
        particles.transform.parent = this.transform;
        particles.transform.localScale = Vector3.one;
        GARNORENAudio.FX.PlayWithCooldown("Misc_Success", .2f);
    }
}
