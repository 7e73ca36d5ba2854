// Stand-in for the 2D Toolkit add-on: sprites named from a sprite collection, text meshes, the camera and the scrollbar.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

// A sprite atlas (an asset the host makes once and hands to its sprites): the sprites' names, the index is the id.
public class tk2dSpriteCollectionData : Object
{
    public tk2dSpriteDefinition[] spriteDefinitions;

    public tk2dSpriteCollectionData(params string[] spriteNames)
    {
        spriteDefinitions = new tk2dSpriteDefinition[spriteNames.Length];
        for (int i = 0; i < spriteNames.Length; i++) spriteDefinitions[i] = new tk2dSpriteDefinition { name = spriteNames[i] };
    }

    public int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++) if (spriteDefinitions[i].name == name) return i;
        return -1;
    }
}

public class tk2dSprite : MonoBehaviour
{
    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;

    public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return collection != null && _spriteId >= 0 && _spriteId < collection.spriteDefinitions.Length ? collection.spriteDefinitions[_spriteId] : null; }
    }

    public int GetSpriteIdByName(string name) { return collection != null ? collection.GetSpriteIdByName(name) : -1; }

    public void SetSprite(int id)
    {
        if (collection == null || id < 0 || id >= collection.spriteDefinitions.Length)
            Debug.LogError("tk2dSprite " + name + ": no sprite " + id + " in its collection");
        else _spriteId = id;
    }

    public void SetSprite(string spriteName)
    {
        int id = GetSpriteIdByName(spriteName);
        if (id < 0) Debug.LogError("tk2dSprite " + name + ": no sprite '" + spriteName + "' in its collection");
        else _spriteId = id;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";

    public string text { get { return _text; } set { _text = value; } }
}

// Sits beside a Camera on the same object.
public class tk2dCamera : MonoBehaviour
{
    public Camera camera { get { return GetComponent<Camera>(); } }
}

// Value is 0..1; a change sends scrollMethodName to scrollTarget (the wiring a scene gives it).
public class tk2dUIScrollbar : MonoBehaviour
{
    public GameObject scrollTarget;
    public string scrollMethodName = "";
    [SerializeField] float _value;

    public float Value
    {
        get { return _value; }
        set
        {
            value = Mathf.Clamp01(value);
            if (value == _value) return;
            _value = value;
            if (scrollTarget != null && scrollMethodName != "") scrollTarget.SendMessage(scrollMethodName, this);
        }
    }
}
