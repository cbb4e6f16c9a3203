using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the game: loads scene 0, then clicks buttons, moves the mouse, runs
/// frames and delivers the contacts that the engine's physics would deliver. Every command but
/// show runs one frame (wait runs its seconds) and then prints the screen.
/// </summary>
public class Host
{
    readonly TextWriter output;
    Collider2D standing;

    public Host(TextWriter output, string playerPrefsPath = null)
    {
        this.output = output;
        Engine.Reset();
        if (playerPrefsPath != null) PlayerPrefs.path = playerPrefsPath;
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(GameScene.Build);
        SceneManager.LoadScene(0);
        Engine.Step();
        output.Write(Screen());
    }

    public void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
            case "press": if (words.Length > 2) Press(Number(1), Number(2)); else Press(); break;
            case "drag": Drag(Number(1), Number(2)); break;
            case "release": Release(); break;
            case "wait": Wait(Number(1)); break;
            case "land": Land(); break;
            case "touch": Touch(words[1]); break;
            case "show": Show(words[1], words.Length > 2 ? words[2] : null); return;
            default: output.WriteLine("unknown command: " + words[0]); return;
        }
        output.Write(Screen());
    }

    /// <summary>Calls a public method on the first active component of the type, as its button would.</summary>
    public void Click(string typeAndMethod, string childName = null)
    {
        string[] parts = typeAndMethod.Split('.');
        Component target = FindActive(parts[0]);
        MethodInfo method = target?.GetType().GetMethod(parts[1]);
        if (method == null)
        {
            output.WriteLine("nothing to click: " + typeAndMethod);
            return;
        }
        object[] arguments = childName == null ? null : new object[] { target.GetComponentsInChildren<Transform>(true).First(t => t.name == childName).gameObject };
        try { method.Invoke(target, arguments); }
        catch (TargetInvocationException e) { Engine.ReportException(e.InnerException); }
        Step();
    }

    public void Press() => Press(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);

    public void Press(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.SetMouseButton(true);
        Step();
    }

    public void Drag(float dx, float dy)
    {
        Input.mousePosition += new Vector3(dx, dy);
        Step();
    }

    public void Release()
    {
        Input.SetMouseButton(false);
        Step();
    }

    public void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>Runs one frame; a player that took off upward in it leaves its tile, as the engine's physics reports.</summary>
    void Step()
    {
        Engine.Step();
        GameObject player = GameManager.Instance.player;
        if (standing && player.GetComponent<Rigidbody2D>().velocity.y > 0) Leave(player);
    }

    void Leave(GameObject player)
    {
        Engine.SendMessage(player, "OnCollisionExit2D", new Collision2D(standing));
        Engine.SendMessage(standing.gameObject, "OnCollisionExit2D", new Collision2D(player.GetComponent<Collider2D>()));
        standing = null;
    }

    /// <summary>
    /// The player leaves the tile it stands on, where that was not yet reported, and lands on top
    /// of the lowest active tile above the one it last landed on.
    /// </summary>
    public void Land()
    {
        GameObject player = GameManager.Instance.player;
        Collider2D playerCollider = player.GetComponent<Collider2D>();
        if (standing) Leave(player);
        float lastY = GameManager.Instance.LastCollisionCollider.transform.position.y;
        GameObject tile = Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "Tile" && o.transform.position.y > lastY)
            .OrderBy(o => o.transform.position.y).FirstOrDefault();
        if (tile == null)
        {
            output.WriteLine("no tile to land on");
            return;
        }
        Collider2D tileCollider = tile.GetComponent<Collider2D>();
        BoxCollider2D box = player.GetComponent<BoxCollider2D>();
        player.transform.position = tile.transform.position + new Vector3(0, tileCollider.bounds.size.y * 0.5f + box.bounds.size.y * 0.5f - box.offset.y, 0);
        // The tile stops the fall before the contact is reported, as the engine's physics does.
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(body.velocity.x, 0);
        Engine.SendMessage(player, "OnCollisionEnter2D", new Collision2D(tileCollider));
        Engine.SendMessage(tile, "OnCollisionEnter2D", new Collision2D(playerCollider));
        standing = tileCollider;
        Engine.Step();
    }

    /// <summary>A trigger contact between the player and the first active object of that type or tag.</summary>
    public void Touch(string typeOrTag)
    {
        GameObject player = GameManager.Instance.player;
        GameObject other = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o != player
            && (o.tag == typeOrTag || o.GetComponents<Component>().Any(c => c.GetType().Name == typeOrTag)));
        if (other == null)
        {
            output.WriteLine("nothing to touch: " + typeOrTag);
            return;
        }
        Engine.SendMessage(player, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
        Engine.SendMessage(other, "OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Engine.Step();
    }

    /// <summary>
    /// Prints the position and the public fields and properties that the type itself declares, of
    /// the first active component of the type, on the object of that name where one is given.
    /// </summary>
    public void Show(string typeName, string objectName = null)
    {
        Component target = FindActive(typeName, objectName);
        if (target == null)
        {
            output.WriteLine("nothing to show: " + typeName + (objectName == null ? "" : " " + objectName));
            return;
        }
        output.WriteLine($"{typeName} {target.name} at {target.transform.position}");
        foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            object value;
            if (member is FieldInfo field) value = field.GetValue(target);
            else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0) value = property.GetValue(target);
            else continue;
            output.WriteLine($"  {member.Name} = {Format(value)}");
        }
    }

    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => s,
        ICollection c => $"[{c.Count}]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    /// <summary>The open panels, bottom to top, then each active text and image in them.</summary>
    public string Screen()
    {
        var text = new StringBuilder();
        var open = UIManager.Instance.panels.Where(p => p.activeSelf).ToList();
        text.AppendLine("panels: " + string.Join(" ", open.Select(p => (PanelType)UIManager.Instance.panels.IndexOf(p))));
        foreach (Graphic graphic in open.SelectMany(p => p.GetComponentsInChildren<Graphic>()))
        {
            if (graphic is Text label) text.AppendLine($"{label.name}: {label.text}" + (label.color != Color.white ? " " + label.color : ""));
            if (graphic is Image image) text.AppendLine($"{image.name}: [{(image.sprite ? image.sprite.name : "")}]" + (image.fillAmount < 1 ? $" fill {image.fillAmount:F2}" : ""));
        }
        return text.ToString();
    }

    static Component FindActive(string typeName, string objectName = null) => Engine.Objects.Where(o => o.activeInHierarchy && (objectName == null || o.name == objectName))
        .SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == typeName);
}
