/*
 * Parses and runs one line of text as a command against the built scenes: a touch, key, slider
 * value, physics contact, Editor menu item or Inspector event. Run splits the line into words and
 * dispatches on the first word. Most commands resolve their target through Find, which walks the
 * path from Host.Roots down through child lists. Run answers with text: empty on success, a
 * message when an object or item is missing, and the Help list when words are missing or a number
 * won't parse.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands: what a touch, a key, a slider, driving or the Editor would do.
/// PATH is a path of names from a scene root; where siblings share a name, name#N is the N-th.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Printed after "Commands: " for an unknown command word or a malformed line, so it has to
    /// stay in step with the cases in Run.
    /// </summary>
    public const string Help = "wait S | click PATH | key NAME | type PATH TEXT | slide PATH VALUE | enter|stay|exit PATH OTHER"
        + " | hit PATH SPEED | move PATH X Y Z | menu PATH ITEM | send PATH METHOD [TEXT] | show PATH [COMPONENT] | quit";

    public static string Run(string line)
    {
        // Runs of spaces count as one separator, so "click  GUI/Pause" still has two words; a
        // blank line gives no words and an empty reply.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // A missing word makes words[n] throw IndexOutOfRangeException and a bad number throws
        // FormatException; both end in the help text below instead of reaching the caller.
        try
        {
            switch (words[0])
            {
                case "wait":
                    Host.Run(Number(words[1]));
                    return "";
                case "click":
                    return Click(words[1]);
                case "key":
                    // The key name is matched ignoring case, so "space" and "Space" give the same
                    // KeyCode; an unknown name throws ArgumentException, whose message becomes the
                    // reply.
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Host.Frame();
                    return "";
                case "type":
                    // Everything after the path is rejoined with single spaces, so "type PATH big
                    // truck" sets "big truck".
                    Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    return "";
                case "slide":
                    Find(words[1]).GetComponent<Scrollbar>().value = Number(words[2]);
                    return "";
                case "enter":
                case "stay":
                case "exit":
                    // Builds the message name from the command word: "stay" gives "OnTriggerStay"
                    // and "exit" gives "OnTriggerExit"; the collider passed is the one on the
                    // object at the third word.
                    var message = "OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1);
                    Find(words[1]).SendMessage(message, Find(words[2]).GetComponent<Collider>());
                    return "";
                case "hit":
                    // A contact made up in code: the relative velocity points along +Z at the
                    // given speed, so "hit PATH 12" gives (0, 0, 12), with one default contact
                    // point.
                    var collision = new Collision();
                    collision.relativeVelocity = Vector3.forward * Number(words[2]);
                    collision.contacts = new ContactPoint[1];
                    Find(words[1]).SendMessage("OnCollisionEnter", collision);
                    return "";
                case "move":
                    Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    return "";
                case "menu":
                    return Menu(Find(words[1]), string.Join(" ", words.Skip(2)));
                case "send":
                    // What an Inspector event or an animation event does: a call by name, with an
                    // optional text argument.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                    return "";
                case "show":
                    // With a component name it lists that component's members; without one it
                    // lists the object and its labels.
                    return words.Length > 2 ? ShowComponent(Find(words[1]), words[2]) : Show(Find(words[1]));
                default:
                    return "Commands: " + Help;
            }
        }
        catch (ArgumentException error)
        {
            // Covers Find's "No object at ..." and Enum.Parse rejecting an unknown key name.
            return error.Message;
        }
        catch (Exception error) when (error is IndexOutOfRangeException || error is FormatException)
        {
            return "Commands: " + Help;
        }
    }

    static float Number(string word)
    {
        // Uses the invariant culture, so the decimal separator is a dot whatever the machine's
        // locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The object at a path of names from a scene root, inactive ones included.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Segments are split on '/'. Each segment is a name or name#N, with N counted from 1, so
        // "GUI/Car#2" takes the second child named Car.
        var names = path.Split('/');
        Transform found = null;
        foreach (var name in names)
        {
            var parts = name.Split('#');
            // A non-numeric N throws FormatException, which Run turns into the help text.
            int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            // The first segment is matched among Host.Roots, and each later one among the direct
            // children of the previous match, active or not.
            var candidates = found == null
                ? Host.Roots.Select(root => root.transform)
                : Enumerable.Range(0, found.childCount).Select(found.GetChild);
            // Skip(nth - 1) picks the N-th match in order; an N of 0 or less skips nothing and so
            // behaves like 1.
            found = candidates.Where(item => item.name == parts[0]).Skip(nth - 1).FirstOrDefault();
            if (found == null)
            {
                // Thrown as ArgumentException so that Run replies with the full path that failed.
                throw new ArgumentException("No object at " + path);
            }
        }
        return found.gameObject;
    }

    static string Click(string path)
    {
        var go = Find(path);
        var button = go.GetComponent<Button>();
        // A hidden or non-interactable button is reported, not clicked.
        if (!go.activeInHierarchy || !button.interactable)
        {
            return path + " can't be pressed now";
        }
        button.onClick.Invoke();
        // Host.Frame is called after the listeners run, as the key command also does.
        Host.Frame();
        return "";
    }

    /// <summary>
    /// Runs a [ContextMenu] item of the object's components, as the Editor does.
    /// </summary>
    static string Menu(GameObject go, string item)
    {
        int count = 0;
        foreach (var component in go.GetComponents<MonoBehaviour>())
        {
            // Walks from the concrete type up to, but not including, MonoBehaviour. With
            // DeclaredOnly, each method is seen once, at the level that declares it, and private
            // methods of base classes are still reached.
            for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var menu = method.GetCustomAttribute<ContextMenu>();
                    // Only parameterless methods are invoked. Every match on every component runs,
                    // so two components with the same item both fire.
                    if (menu != null && menu.menuItem == item && method.GetParameters().Length == 0)
                    {
                        method.Invoke(component, null);
                        count++;
                    }
                }
            }
        }
        return count == 0 ? "No context item " + item : "";
    }

    static string Show(GameObject go)
    {
        var text = new StringBuilder(go.name + (go.activeInHierarchy ? " (active)" : " (inactive)"));
        // The true argument includes inactive labels, and the object's own Text is included too.
        foreach (var label in go.GetComponentsInChildren<Text>(true))
        {
            text.Append("\n  " + label.name + ": " + label.text);
        }
        return text.ToString();
    }

    static string ShowComponent(GameObject go, string typeName)
    {
        // Matches the short type name exactly, case included; the first such component is used.
        var component = go.GetComponents<Component>().FirstOrDefault(item => item.GetType().Name == typeName);
        if (component == null)
        {
            return "No " + typeName + " on " + go.name;
        }
        var text = new StringBuilder(go.name + " " + typeName);
        var type = component.GetType();
        // Public fields only, inherited and static ones included.
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
        {
            text.Append("\n  " + field.Name + ": " + field.GetValue(component));
        }
        // Properties are limited to those the type itself declares, and indexers are skipped
        // because they need arguments.
        foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public).Where(item => item.DeclaringType == type && item.GetIndexParameters().Length == 0))
        {
            // Static getters are called with a null target.
            text.Append("\n  " + property.Name + ": " + property.GetValue(property.GetMethod.IsStatic ? null : component));
        }
        return text.ToString();
    }
}
