// The start, in place of Unity's player: loads the scene "menu", then reads one command a line from
// standard input: clicks on components or objects, frames, shots (destroy) and a look at the screen.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Only public members can be reached by a command, static ones from base classes included;
    /// private fields are out of reach.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    public static void Main()
    {
        MenuScene.Load();
        Console.WriteLine("Scene \"menu\" loaded. Commands: Type.Member [args] | Name.Member [args] | frame [seconds] [count] | destroy Name | screen [Name]");
        string line;
        // Runs until standard input ends; each error is printed and the loop goes on.
        while ((line = Console.ReadLine()) != null)
        {
            // Arguments are split on spaces, so no single argument can hold a space; a blank line
            // is skipped without an echo.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                string result = Run(words[0], words.Skip(1).ToArray());
                if (result != null) Console.WriteLine(result);
            }
            catch (Exception e)
            {
                // Members run through reflection wrap their exceptions in
                // TargetInvocationException, so the inner one's message is shown instead.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static string Run(string command, string[] args)
    {
        switch (command)
        {
            case "frame":
                // For example, frame 0.5 4 runs four frames of 0.5 seconds, and frame alone runs
                // one of 0.1 seconds. Frame scales each step by Time.timeScale, so while paused no
                // time passes.
                int count = args.Length > 1 ? int.Parse(args[1]) : 1;
                for (int i = 0; i < count; i++) Host.Frame(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0.1f);
                return null;
            case "destroy":
                // The first object with that name is destroyed, with all its children.
                Object.Destroy(Named(args[0]));
                return null;
            case "screen":
                // With no name, every active root is printed; with one, every active object of
                // that name, wherever it sits.
                var roots = Host.Objects.Where(g => g.activeInHierarchy && (args.Length == 0 ? g.transform.parent == null : g.name == args[0]));
                return string.Join("\n", roots.Select(g => Tree(g, "")));
        }
        // Setters and void methods give no value, so nothing is printed for them.
        object value = Evaluate(command.Split('.'), args, out bool returns);
        return returns ? Show(value) : null;
    }

    // Type.Member or Name.Member, through fields and properties: calls, reads or sets the last.
    static object Evaluate(string[] path, string[] args, out bool returns)
    {
        // A type name wins over an object name: a path starting with Barricade reaches the
        // Barricade type, and an instance member then comes from the first active Barricade found.
        // Types are matched by their simple name.
        Type type = typeof(MenuController).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == path[0]);
        object target = type == null ? Named(path[0]) : null;
        // For an object name the members are GameObject's, as in Shop.SetActive true.
        type = type ?? target.GetType();
        returns = false;
        for (int i = 1; ; i++)
        {
            MemberInfo[] members = type.GetMember(path[i], Members);
            MemberInfo member = members.FirstOrDefault() ?? throw new Exception(type.Name + " has no " + path[i]);
            // Whether the member is static is judged on the first one GetMember returns; for a
            // property, on its getter.
            bool isStatic = (member as MethodInfo ?? (member as PropertyInfo)?.GetMethod)?.IsStatic ?? ((FieldInfo)member).IsStatic;
            if (isStatic)
            {
                target = null;
            }
            else if (target == null)
            {
                // Only active objects count, so a component on an inactive object gives this
                // error.
                target = Object.FindObjectOfType(type) ?? throw new Exception("no active " + type.Name);
            }
            // Only the last member of the path takes the arguments; the ones before it are read.
            string[] values = i == path.Length - 1 ? args : new string[0];
            object value;
            if (member is MethodInfo)
            {
                // The overload that takes these arguments, defaults filled.
                MethodInfo method = members.OfType<MethodInfo>().First(m => m.GetParameters().Length >= values.Length && m.GetParameters().Count(p => !p.HasDefaultValue) <= values.Length);
                // Each argument converts on its own, and parameters past the given arguments take
                // their defaults. The first overload that fits the count is used, not the best
                // match.
                object[] parameters = method.GetParameters().Select((p, k) => k < values.Length ? Convert(new[] { values[k] }, p.ParameterType) : p.DefaultValue).ToArray();
                value = method.Invoke(target, parameters);
                // A void method ends the path at once with nothing to show.
                if (method.ReturnType == typeof(void)) return null;
            }
            else if (values.Length > 0)
            {
                // A field or property given values is set and ends the path, for example a Vector3
                // built from three numbers through Convert.
                if (member is FieldInfo field) field.SetValue(target, Convert(values, field.FieldType));
                else ((PropertyInfo)member).SetValue(target, Convert(values, ((PropertyInfo)member).PropertyType));
                return null;
            }
            else
            {
                value = member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            }
            if (i == path.Length - 1)
            {
                returns = true;
                return value;
            }
            // Further members are looked up on the runtime type of the value just read.
            target = value;
            type = value.GetType();
        }
    }

    static GameObject Named(string name)
    {
        // Searches the scene in creation order, active or not; prefabs are not in Host.Objects and
        // cannot be named.
        return Host.Objects.FirstOrDefault(g => g.name == name) ?? throw new Exception("no object " + name);
    }

    // A number, a word, true or false, a Type.Member value; a struct takes its constructor's values.
    static object Convert(string[] values, Type type)
    {
        // Numbers, bools and strings take only the first value, read in the invariant culture, so
        // the decimal mark is a point.
        if (type == typeof(string) || typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(values[0], type, CultureInfo.InvariantCulture);
        // A single dotted value for any other type is read as a Name.Member or Type.Member path,
        // which is how an object argument is given.
        if (values.Length == 1 && values[0].Contains('.')) return Evaluate(values[0].Split('.'), new string[0], out _);
        // Any other type is built with its first constructor that takes as many parameters as
        // there are values, as Color from four numbers.
        ConstructorInfo constructor = type.GetConstructors().First(c => c.GetParameters().Length == values.Length);
        return constructor.Invoke(constructor.GetParameters().Select((p, k) => Convert(new[] { values[k] }, p.ParameterType)).ToArray());
    }

    static string Show(object value)
    {
        // Strings are caught first because a string is also IEnumerable and would print as its
        // characters.
        if (value is string || value == null) return (string)value ?? "null";
        // Arrays and lists print their items joined by commas, each shown the same way.
        if (value is IEnumerable list) return string.Join(", ", list.Cast<object>().Select(Show));
        // Unity objects print their name, through Object.ToString.
        return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    // An object and its active children, with what their Text, Image and Button show.
    static string Tree(GameObject go, string indent)
    {
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            line += " [" + Picture(image);
            // Fill and alpha appear only below 1, with up to two decimals, so a half-filled bar
            // shows fill 0.5.
            if (image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            if (image.color.a < 1) line += " alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture);
            line += "]";
        }
        Button button = go.GetComponent<Button>();
        if (button != null) line += button.interactable ? " (button)" : " (button, disabled)";
        // The segments of a bar on one line.
        if (go.transform.childCount > 0 && go.transform.GetChild(0).name == "Segment0")
        {
            // The segment line stands in for the children, so nothing under a segment is printed.
            return line + " [" + string.Join(" ", Enumerable.Range(0, go.transform.childCount).Select(i => Picture(go.transform.GetChild(i).GetComponent<Image>()))) + "]";
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // Inactive children are skipped with everything under them.
            if (child.activeSelf) line += "\n" + Tree(child, indent + "  ");
        }
        return line;
    }

    static string Picture(Image image)
    {
        // An image without a sprite prints as image.
        return image.sprite == null ? "image" : image.sprite.name;
    }
}
