/*
 * Builds each scene's objects in code and registers them by name in Engine.scenes, where
 * Engine.LoadScene runs them, and names the layers that the money and the player sit on. Register
 * has to run before the first load, because a load looks its scene up in that dictionary. Each
 * scene first calls Script<T>, which makes the script's object and, by reflection, one object per
 * serialized GameObject, Sprite or Slider field. The later steps find those objects by name, add
 * the components the scripts read, parent texts under panels with Put, and deactivate with Hide
 * what starts off screen.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files and layer settings hold, in code, under the names that the scripts load.
/// </summary>
public static class Scenes
{
    // The money's layers, in the order of the okanes prefabs, then the player's.
    static readonly string[] layers = { "douCoin", "silverCoin", "goldCoin", "douSatu", "silverSatu", "goldSatu", "Player" };
    /// <summary>
    /// layers[i] is written to slot FIRST_LAYER + i, so douCoin is layer 8 and Player, the seventh
    /// name, is layer 14.
    /// </summary>
    const int FIRST_LAYER = 8;

    public static void Register()
    {
        // Filling the shared name table lets LayerToName turn a money clone's layer back into its
        // kind.
        for (int i = 0; i < layers.Length; i++)
        {
            LayerMask.layerNames[FIRST_LAYER + i] = layers[i];
        }
        Engine.scenes["Title Scene"] = () => Script<TitleManager>();
        Engine.scenes["Game Scene"] = () => {
            Script<GameManager>();
            Hide("DenkiCar");
        };
        Engine.scenes["Gomi Scene"] = () => {
            Script<GomidasiManager>();
            Find("Picture").AddComponent<Image>();
            // As a child of result, the text is hidden whenever result is.
            Put("resultText", "result").AddComponent<Text>();
            Hide("Picture", "miss", "great", "excellent", "result", "again", "toStage");
        };
        Engine.scenes["Yasai Scene"] = () => {
            Script<SliderController>();
            // Slider defaults to a maximum of 1 and clamps every value it is given, so without
            // this it could not reach the values up to 100 that the vegetable game is stopped at.
            Find("slider").GetComponent<Slider>().maxValue = 100.0f;
            Put("resultText", "result").AddComponent<Text>();
            Hide("NextButton", "daikon", "tamanegi", "excellent", "great", "miss", "result", "clear", "notClear", "ButtonAgain");
        };
        Engine.scenes["Nazo Scene"] = () => {
            Script<NazoManager>();
            for (int i = 0; i < 3; i++)
            {
                // The three buttonReg objects come from an array field; each gets an Image whose
                // sprite the tests read as that lamp.
                Find("buttonReg[" + i + "]").AddComponent<Image>();
            }
            Put("buttonMessageText", "buttonMessage").AddComponent<Text>();
            Find("buttonMessageOndo").AddComponent<Text>().text = "35";
            Find("inputField").AddComponent<InputField>();
            Hide("buttonMessage", "KatenPas", "door", "KikaiB", "huroYu", "Goal");
        };
        Engine.scenes["Okane Scene"] = () => {
            OkaneManager manager = Script<OkaneManager>();
            manager.OkaneInterval = 1.0f;
            Script<TimeController>().gameTime = 30.0f;
            GameObject player = Script<Player>().gameObject;
            // FIRST_LAYER + 6 = 14, the slot named Player.
            player.layer = FIRST_LAYER + 6;
            player.transform.position = new Vector3(0.0f, -40.0f, 0.0f);
            // A 20 by 10 box. With a coin's 6 by 6 box, Engine's overlap test needs the centres
            // closer than (20 + 6) / 2 = 13 across and (10 + 6) / 2 = 8 up or down.
            player.AddComponent<Collider>().size = new Vector3(20.0f, 10.0f, 0.0f);
            for (int i = 0; i < manager.okanes.Length; i++)
            {
                // A prefab: kept out of the scene until instantiated.
                GameObject okane = manager.okanes[i];
                // Prefab i takes the layer named layers[i], so the order of okanes decides each
                // coin's money kind.
                okane.layer = FIRST_LAYER + i;
                okane.AddComponent<Item>();
                okane.AddComponent<Rigidbody>();
                okane.AddComponent<Collider>().size = new Vector3(6.0f, 6.0f, 0.0f);
                // The GameObject constructor put the prefab into Engine.objects. Taking it out
                // keeps it from falling, colliding or showing, while Instantiate still copies its
                // components, all but the Transform, into clones that are in the scene.
                Engine.objects.Remove(okane);
            }
            Put("buttonMessageText", "buttonMessage").AddComponent<Text>();
            Find("resultText").AddComponent<Text>();
            foreach (string name in new[] { "buttonSolor", "buttonCar", "buySolor", "buyCar" })
            {
                Put(name, "Kaimono");
            }
            Hide("buttonMessage", "reactions[1]", "reactions[2]", "buySolor", "buyCar");
        };
        Engine.scenes["End Scene"] = () => Script<EndManager>();
    }

    /// <summary>
    /// Returns the first object of that name in creation order, or null if there is none, so
    /// callers that chain on the result throw.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    /// <summary>
    /// Puts the script on an object, and fills each public or [SerializeField] field of type GameObject,
    /// Sprite or Slider, and their arrays, with a new object named after the field ("okanes[0]").
    /// </summary>
    static T Script<T>() where T : MonoBehaviour, new()
    {
        // The object is named after the type, which is how Find and the tests reach it, as with
        // TimeController or Player.
        T script = new GameObject(typeof(T).Name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Only the fields Unity would serialize: public ones, or private ones marked
            // [SerializeField].
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
            {
                continue;
            }
            // An array is filled in place only if the script already made it, and its length is
            // kept. A null array is not an Array here, so it falls to the next branch, where Make
            // returns null and the field stays null.
            if (field.GetValue(script) is Array items)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    object item = Make(field.FieldType.GetElementType(), field.Name + "[" + i + "]");
                    if (item != null)
                    {
                        items.SetValue(item, i);
                    }
                }
            }
            else if (Make(field.FieldType, field.Name) is object value)
            {
                // Fields of any other type keep their defaults, because Make gave null.
                field.SetValue(script, value);
            }
        }
        return script;
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
        {
            return new GameObject(name);
        }
        if (type == typeof(Sprite))
        {
            return new Sprite(name);
        }
        if (type == typeof(Slider))
        {
            return new GameObject(name).AddComponent<Slider>();
        }
        return null;
    }

    // A text shown inside a panel is that panel's child, so that hiding the panel hides it.
    static GameObject Put(string child, string parent)
    {
        GameObject gameObject = Find(child);
        // Transform.parent is a plain field, so the child keeps its localPosition and its world
        // position shifts by the parent's.
        gameObject.transform.parent = Find(parent).transform;
        return gameObject;
    }

    static void Hide(params string[] names)
    {
        foreach (string name in names)
        {
            // Only the named object is deactivated; its children vanish through activeInHierarchy.
            Find(name).SetActive(false);
        }
    }
}
