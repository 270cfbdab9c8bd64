/*
 * Creates scene objects through small factories that set name, parent, local position, activity,
 * tag and layer in one call, then adds Unity UI components on top. Btn reuses Label for its
 * caption, and Label reads the shared dictionary field, so a scene build must set that field
 * before it makes any text with a key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene builders share: objects, prefabs, boxes, bodies, texts and buttons. A text given a
/// dictionary key gets an xmlreader, as the scenes' translated labels have.
/// </summary>
public static class Build
{
    /// <summary>
    /// Read by every keyed label made after it is set. Scenes replaces it at the start of each
    /// scene build, and labels made earlier keep the asset they were given.
    /// </summary>
    public static TextAsset dictionary;

    public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        // Parenting with worldPositionStays false and then setting localPosition makes x and y
        // offsets from the parent. With no parent, x and y are world coordinates.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Activity is set last, after parent and position, so an inactive object is still placed
        // where it belongs.
        go.SetActive(active);
        return go;
    }

    public static GameObject Prefab(string name, string tag = "Untagged", int layer = 0)
    {
        var prefab = Host.Prefab(name);
        prefab.tag = tag;
        prefab.layer = layer;
        return prefab;
    }

    public static BoxCollider2D Box(GameObject go, float size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject go, float mass = 1)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.mass = mass;
        return body;
    }

    public static Text Label(string name, GameObject parent, string text = "", string key = null, bool active = true)
    {
        var label = Go(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        if (key != null)
        {
            // The reader gets the dictionary, the key in Nombalise and the label it serves. Labels
            // without a key get no reader at all.
            var reader = label.gameObject.AddComponent<xmlreader>();
            reader.dictionary = dictionary;
            reader.Nombalise = key;
            reader.letext = label;
        }
        return label;
    }

    public static Button Btn(string name, GameObject parent, string key = null, bool interactable = true)
    {
        var button = Go(name, parent).AddComponent<Button>();
        button.interactable = interactable;
        // The caption is a child named after the button plus Label, and it exists only when a key
        // is given.
        if (key != null) Label(name + "Label", button.gameObject, "", key);
        return button;
    }

    public static Image Img(string name, GameObject parent, bool active = true) => Go(name, parent, active: active).AddComponent<Image>();
}
