// The host's part of the player: runs the commands of the README on the built scene and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Holds the last text printed for each label. Show prints a label only when its text differs
    /// from this entry, and a label never seen counts as empty, so an empty label is not printed
    /// until it gets text. Start clears the map, so its first screen lists every non-empty label.
    /// </summary>
    private static readonly Dictionary<TMP_Text, string> _shownTexts = new Dictionary<TMP_Text, string>();
    /// <summary>
    /// Set by the quit command. Quit also becomes true when the game calls Application.Quit, and
    /// Program's read loop stops on either.
    /// </summary>
    private static bool _quit;

    public static bool Quit => _quit || Application.QuitRequested;

    // Builds the scene for the platform and runs its first frame.
    public static string Start(RuntimePlatform platform)
    {
        // The platform and screen size are set before the scene is built and stepped, so the first
        // frame already sees them.
        Application.platform = platform;
        Screen.width = (int)GameScene.ScreenSize.x;
        Screen.height = (int)GameScene.ScreenSize.y;
        _shownTexts.Clear();
        _quit = false;
        GameScene.Build();
        PlayerLoop.Step();
        return Show();
    }

    public static string Run(string command)
    {
        // Runs of spaces count as one break. A blank line gives no words, so Parse returns null
        // and nothing is printed.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action action;
        try
        {
            // The whole command, including which click method to call, is resolved before anything
            // runs. A missing word, a bad number, or an unknown key or command therefore becomes
            // an error line and leaves the game untouched. Exceptions raised while the action runs
            // are not caught here.
            action = Parse(words);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is InvalidCastException)
        {
            return "error: " + e.Message + "\n";
        }
        if (action == null)
        {
            return string.Empty;
        }
        action();
        return Show();
    }

    private static Action Parse(string[] words)
    {
        if (words.Length == 0)
        {
            return null;
        }
        switch (words[0])
        {
            case "click":
                return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(words[1], true);
                // The key is queued, then exactly one frame is stepped to take it.
                return () => { Input.PressKey(key); PlayerLoop.Step(); };
            case "touch":
                // Format: touch X Y SECONDS, e.g. touch 540 960 0.5. The point stays held while
                // that much game loop runs, then it is released.
                Vector2 point = new Vector2(Number(words[1]), Number(words[2]));
                float seconds = Number(words[3]);
                return () => { Input.SetTouch(point); PlayerLoop.Run(seconds); Input.ClearTouch(); };
            case "wait":
                float time = Number(words[1]);
                return () => PlayerLoop.Run(time);
            case "quit":
                // The flag is set during parsing and null is returned, so quit prints nothing.
                _quit = true;
                return null;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    // What a button does: a public method of a component on the named active scene object, then one frame.
    private static Action Click(string objectName, string methodName, string argument)
    {
        GameObject gameObject = GameScene.Named(objectName) ?? throw new ArgumentException("no active object " + objectName);
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            // Components are scanned in order, and the first public instance method with the name
            // and the right count wins. No argument needs zero parameters; an argument needs
            // exactly one.
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == methodName && parameters.Length == (argument == null ? 0 : 1))
                {
                    object[] arguments = argument == null ? new object[0] : new[] { Convert(argument, parameters[0].ParameterType) };
                    return () => { Invoke(component, method, arguments); PlayerLoop.Step(); };
                }
            }
        }
        // For example, click Menu Open 2 on an object with no one-parameter Open gives "no method
        // Open(ARG) on Menu".
        throw new ArgumentException("no method " + methodName + (argument == null ? "()" : "(ARG)") + " on " + objectName);
    }

    // An exception in a handler is logged, as Unity logs it, and the game goes on.
    private static void Invoke(Component component, MethodInfo method, object[] arguments)
    {
        try
        {
            // Reflection wraps the handler's exception in TargetInvocationException, and the inner
            // one is logged. The frame after the click still runs.
            method.Invoke(component, arguments);
        }
        catch (TargetInvocationException exception)
        {
            Debug.LogError(exception.InnerException.GetType().Name + ": " + exception.InnerException.Message + "\n" + exception.InnerException.StackTrace);
        }
    }

    private static object Convert(string argument, Type type)
    {
        // Enum names match ignoring case. Everything else goes through ChangeType with the
        // invariant culture, so "2.5" becomes 2.5 for a float parameter on any locale.
        return type.IsEnum ? Enum.Parse(type, argument, true) : System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // The active UI, the texts changed since the last call, the cab and each waiting customer.
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append("UI: ").Append(GameScene.Find<UIController>().ActiveUI).Append('\n');
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
        {
            // Example: a label reading Score 10 is printed once, skipped while unchanged, and
            // printed again when it reads Score 20.
            if ((_shownTexts.TryGetValue(text, out string shown) ? shown : string.Empty) != text.text)
            {
                _shownTexts[text] = text.text;
                screen.Append("text ").Append(Path(text.transform)).Append(": ").Append(text.text).Append('\n');
            }
        }
        screen.Append("cab: ").Append(Position(GameScene.Find<PlayerController>().transform.position)).Append('\n');
        foreach (Customer customer in UnityEngine.Object.FindObjectsOfType<Customer>())
        {
            // Customers riding in the cab are left out. The flag is a private field read by name
            // through GameScene.Get.
            if (!(bool)GameScene.Get(customer, "_isInCab"))
            {
                screen.Append("customer: ").Append(Position(customer.transform.position)).Append(" -> ").Append(customer.CustomerDestinationBuildingType).Append('\n');
            }
        }
        return screen.ToString();
    }

    // The object's name, after the nearest object above it that carries a game script (a screen, a mission row, a customer).
    private static string Path(Transform transform)
    {
        // The search starts at the parent and stops at the first ancestor carrying a script from
        // the game's assembly. So a label Title under such a MissionRow prints as
        // MissionRow/Title; with no such ancestor, only the name is printed.
        for (Transform owner = transform.parent; owner != null; owner = owner.parent)
        {
            if (Array.Exists(owner.GetComponents<MonoBehaviour>(), script => script.GetType().Assembly == typeof(GameController).Assembly))
            {
                return owner.name + "/" + transform.name;
            }
        }
        return transform.name;
    }

    private static string Position(Vector3 position)
    {
        // Only x and y are printed, with one decimal each: (2.04, -3) prints as (2.0, -3.0).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", position.x, position.y);
    }
}
