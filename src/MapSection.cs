/*
 * Manages one map region's level pins: it collects LevelPin children at start, decides from the
 * player's highest level whether the region is visible, and sets each pin's state. The first time
 * the region unlocks, it plays a reveal that fades the map piece in and lights the pins one by
 * one. Later visits show it at once. Pin clicks call OnPinUpdated, which broadcasts UpdatePins to
 * every sibling section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MapSection : MonoBehaviour 
{
    PlayerData player;
    
    IList<LevelPin> children = new List<LevelPin>();

    public GameObject PinsRoot;
    public GameObject ShipRoot;

    public int LevelGroup;

    public ParticleSystem Particles;

    bool GroupVisble = false;
    UISprite mapPiece;

    private void ProcessPin(LevelPin cPin)
    {
        int pinLevel = cPin.LevelNumber;
        // Order matters: current beats active, active beats inactive, and a hidden region locks
        // every pin.
        if( ( pinLevel == player.GetCurrentLevel() ) && (GroupVisble) )
        {
            cPin.SetState(LevelPin.PinState.currentPin);
        }
        else if(pinLevel <= player.GetHighestLevel() && (GroupVisble))
        {
            cPin.SetState(LevelPin.PinState.activePin);
        }
        else if(GroupVisble)
        {
            cPin.SetState(LevelPin.PinState.inactivePin);
        }
        else
        {
            cPin.SetState(LevelPin.PinState.lockedPin);
        }
    }

    public void OnPinUpdated()
    {
        transform.parent.BroadcastMessage("UpdatePins");
    }

    void UpdatePins()
    {
        foreach(LevelPin child in children)
        {
            ProcessPin(child);
        }
    }

    void CheckForRevealSequence()
    {
        // Ten levels make one group; e.g. a highest level of 23 opens groups 0 to 2.
        int currentGroup = player.GetHighestLevel()/10;
        if(LevelGroup <= currentGroup)
        {
            string triggerName = "MapIntro_"+LevelGroup.ToString();
            // The reveal plays only when FireTriggerAction returns true for this group's trigger
            // name, and the save runs right after.
            if(player.FireTriggerAction(triggerName))
            {
                Databases.instance.playerManager.Save(false);
                StartCoroutine(ShowSequence());
            }
            else
            {
                if(ShipRoot != null)
                    ShipRoot.gameObject.SetActive(true);
                // A region already revealed is shown at once, with its ship.
                GroupVisble = true;
            }
        }
    }

    IEnumerator ShowSequence()
    {
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(mapPiece.gameObject, 1.0f, 1.0f);
        yield return new WaitForSeconds(1.0f);
        // Visibility is set only after the fade, so the pins stay locked until then.
        GroupVisble = true;
        foreach(LevelPin cPin in children)
        {
            ProcessPin(cPin);
            // A new particle system is made at each pin, 0.1 seconds apart.
            ParticleSystem ps = Instantiate(Particles,cPin.transform.position, Quaternion.identity) as ParticleSystem;
            ps.Play();
            yield return new WaitForSeconds(0.1f);
        }
        
        if(ShipRoot != null)
        {
            ParticleSystem ps = Instantiate(Particles, ShipRoot.transform.position, Quaternion.identity) as ParticleSystem;
            ps.Play();
            ShipRoot.gameObject.SetActive(true);
        }
    }
    
    void Start ()
    {
        player = Databases.instance.playerManager.CurrentUser; 
        foreach (Transform cChild in PinsRoot.transform) 
        {
            LevelPin myPin = cChild.gameObject.GetComponent<LevelPin>();
            if(myPin != null)
            {
                myPin.parent = this;
                children.Add(myPin);
            }
        }

        CheckForRevealSequence();

        // Runs after CheckForRevealSequence so the pins see the visibility it set; during a reveal
        // every pin starts locked.
        UpdatePins();
        mapPiece = GetComponent<UISprite>();

        // The map piece stays transparent while the reveal coroutine waits.
        mapPiece.alpha = GroupVisble ? 1.0f : 0.0f;
    }

    void Update ()
    {
    }
}
