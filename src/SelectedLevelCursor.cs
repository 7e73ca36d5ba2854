/*
 * Spins two transforms in opposite directions and jumps to whichever pin sends SetCurrentPin.
 */
using UnityEngine;

public class SelectedLevelCursor : MonoBehaviour
{
    public Transform spinCW;
    public Transform spinCCW;

    void Start ()
    {
    }

    void Update ()
    {
        // Each turns 10 degrees per second about z.
        spinCW.Rotate(new Vector3(0f,0f,Time.deltaTime*10f));
        spinCCW.Rotate(new Vector3(0f,0f,-Time.deltaTime*10f));
    }

    void SetCurrentPin(Transform newPin)
    {
        transform.position = newPin.position;
    }
}
