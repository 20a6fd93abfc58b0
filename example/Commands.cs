/*
 * Reads one text command at a time and drives the engine with it: Run splits the line into words,
 * then advances frames, prints an object tree, or finds an object by path and uses a member of it.
 * Call tries the object and then each of its components, in order, for a public method whose
 * parameters the words can fill, then a field, then a property. Convert turns each word into the
 * needed type, with JSON for any type it has no rule for. Results go through Print and Format,
 * which render collections, tuples and plain objects recursively. Scene's Open actions use Find,
 * and Program uses FRAME_TIME.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

/// <summary>
/// The example's command reader:
///   &lt;object path&gt; &lt;member&gt; [args...]  calls a public method of the object or one of its
///                                      components and prints what it returns, or sets a field
///   wait &lt;seconds&gt;                    runs frames at 60 a second
///   show &lt;object path&gt;                prints the object's tree and what each part shows
/// </summary>
public class Commands
{
    /// <summary>
    /// Wait rounds a number of seconds to a count of frames of this length.
    /// </summary>
    public const float FRAME_TIME = 1f / 60f;

    /// <summary>
    /// The serializer reads only properties by default; IncludeFields lets JSON also fill public
    /// fields.
    /// </summary>
    private static readonly JsonSerializerOptions _json = new JsonSerializerOptions { IncludeFields = true };
    private static readonly JsonSerializerOptions _text = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public void Run(string line)
    {
        var words = Split(line);
        // Blank lines and lines starting with # do nothing.
        if (words.Count == 0 || words[0].StartsWith("#"))
            return;
        // Every failure, including a missing word such as "wait" with no number, is printed as one
        // error line, and the reader goes on with the next line.
        try
        {
            if (words[0] == "wait")
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show")
            {
                var shown = Find(words[1]);
                // Prints the unscaled time and the time scale ahead of the tree.
                Console.WriteLine($"(time {Time.unscaledTime:0.###} s, timeScale {Time.timeScale})");
                Show(shown, 0);
            }
            else if (words.Count < 2)
                throw new ArgumentException("expected: <object path> <member> [args...]");
            else
                Call(Find(words[0]), words[1], words.Skip(2).ToList());
        }
        catch (Exception e)
        {
            // Invoke wraps whatever the called method throws in a TargetInvocationException;
            // unwrapping it prints the callee's own message.
            Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
        }
    }

    /// <summary>
    /// Example: 0.5 s is 0.5 / (1/60) = 30 frames; 0.01 s gives 0.6, which rounds to 1 frame; 0.005
    /// s gives 0.3, which rounds to 0, so nothing runs, and neither zero nor a negative value runs
    /// any frames.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FRAME_TIME); i > 0; i--)
            Engine.RunFrame(FRAME_TIME);
    }

    public static GameObject Find(string path)
    {
        // Splits only at the first slash: "Options/Gameplay/Back" gives the root "Options", and
        // transform.Find walks "Gameplay/Back" through the remaining levels.
        var names = path.Split('/', 2);
        // If several roots share a name, the first one wins.
        var root = Engine.RootObjects.FirstOrDefault(g => g.name == names[0]);
        // A path with no slash returns the root itself; a missing root or child ends in the
        // exception below.
        var found = names.Length == 1 || root == null ? root : root.transform.Find(names[1])?.gameObject;
        return found ?? throw new ArgumentException("no object " + path);
    }

    // Words split on spaces; "quoted text" and [..] or {..} JSON stay whole.
    private static List<string> Split(string line)
    {
        var words = new List<string>();
        for (int i = 0; i < line.Length;)
        {
            // Whitespace between words is skipped, so several spaces never produce empty words.
            if (char.IsWhiteSpace(line[i]))
            {
                i++;
                continue;
            }
            int start = i, depth = 0;
            var quoted = false;
            // A word runs until whitespace that is outside quotes and outside brackets. For
            // example, {"x": 1, "y": 2} and "a b" each stay one word, and the quotes stay part of
            // the word. An unclosed quote or bracket runs to the end of the line.
            for (; i < line.Length && (quoted || depth > 0 || !char.IsWhiteSpace(line[i]) || i == start); i++)
            {
                var c = line[i];
                // Inside quotes, a backslash skips the next character, so \" does not end the
                // quoted text.
                if (quoted && c == '\\')
                    i++;
                else if (c == '"')
                    quoted = !quoted;
                else if (!quoted && (c == '[' || c == '{'))
                    depth++;
                else if (!quoted && (c == ']' || c == '}'))
                    depth--;
            }
            // The backslash skip can push i past the end when the line ends in a backslash;
            // Math.Min keeps the length in range.
            words.Add(line.Substring(start, Math.Min(i, line.Length) - start));
        }
        return words;
    }

    private static void Call(GameObject go, string member, List<string> args)
    {
        // The GameObject comes first, then its components in order, and the first target that has
        // the member wins.
        var targets = new List<object> { go };
        targets.AddRange(go.GetComponents<Component>());
        foreach (var target in targets)
        {
            var type = target.GetType();
            Exception failure = null;
            // Overloads are tried in reflection order, and the first one whose parameters the
            // words fill is invoked. Exceptions thrown by Invoke are not caught here and reach
            // Run.
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == member))
            {
                object[] values;
                try
                {
                    values = Arguments(method.GetParameters(), args);
                }
                catch (Exception e)
                {
                    // If every overload of this target rejects the words, the last rejection is
                    // thrown below, and the search stops before reaching later components.
                    failure = e;
                    continue;
                }
                var result = method.Invoke(target, values);
                // A void method prints nothing; a method that returns null prints "null".
                if (method.ReturnType != typeof(void))
                    Print(result);
                return;
            }
            if (failure != null)
                throw failure;
            // Scene.Field also finds private fields of base types, but only public or
            // [SerializeField] ones may be set.
            var field = Scene.Field(type, member);
            if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
            {
                // For an array field, each word becomes one element: two words give a two-element
                // array. Any other field needs exactly one word, or Single throws.
                field.SetValue(target, field.FieldType.IsArray ? ArrayOf(field.FieldType.GetElementType(), args) : Convert(args.Single(), field.FieldType));
                return;
            }
            var property = type.GetProperty(member);
            // Only a property with a public setter is set, and it also takes exactly one word.
            if (property?.SetMethod?.IsPublic == true)
            {
                property.SetValue(target, Convert(args.Single(), property.PropertyType));
                return;
            }
        }
        // Reached when no target has a matching method, settable field or property.
        throw new ArgumentException($"{go.name} has no {member}");
    }

    private static Array ArrayOf(Type element, List<string> args)
    {
        var array = Array.CreateInstance(element, args.Count);
        for (int i = 0; i < args.Count; i++)
            array.SetValue(Convert(args[i], element), i);
        return array;
    }

    // Delegates get one that prints that it was called; missing trailing arguments take their defaults.
    private static object[] Arguments(ParameterInfo[] parameters, List<string> args)
    {
        var values = new object[parameters.Length];
        var next = 0;
        for (int i = 0; i < parameters.Length; i++)
        {
            var type = parameters[i].ParameterType;
            // A delegate parameter gets a printer and uses up no word. Other parameters take the
            // words from left to right.
            if (typeof(Delegate).IsAssignableFrom(type))
                values[i] = Printer(type, parameters[i].Name);
            else if (next < args.Count)
                values[i] = Convert(args[next++], type);
            else if (parameters[i].HasDefaultValue)
                values[i] = parameters[i].DefaultValue;
            else
                throw new ArgumentException("missing " + parameters[i].Name);
        }
        // Leftover words reject this overload, so Call goes on to try the next one.
        if (next < args.Count)
            throw new ArgumentException("too many arguments");
        return values;
    }

    private static object Convert(string arg, Type type)
    {
        // Strips Nullable, so int? is handled as int by the enum and primitive rules.
        var plain = Nullable.GetUnderlyingType(type) ?? type;
        if (type == typeof(string))
            return arg.StartsWith("\"") ? JsonSerializer.Deserialize<string>(arg) : arg;
        if (plain.IsEnum)
            return Enum.Parse(plain, arg, true);
        if (plain.IsPrimitive)
            return System.Convert.ChangeType(arg, plain, CultureInfo.InvariantCulture);
        if (type == typeof(GameObject))
            return Find(arg);
        // Takes the first component on the object at that path that is of the wanted type, which
        // also covers a parameter typed as an interface.
        if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            return Find(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? throw new ArgumentException($"{arg} has no {type.Name}");
        // Every other type is read from JSON, with public fields included; for example, a Vector2
        // comes from {"x":1,"y":2}.
        return JsonSerializer.Deserialize(arg, type, _json);
    }

    private static Delegate Printer(Type type, string name)
    {
        // Builds, as an expression tree, a delegate of the exact parameter type. It ignores its
        // arguments, writes "<name> called", and returns the default of its return type, so a
        // Func<bool> returns false.
        var invoke = type.GetMethod("Invoke");
        var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression body = Expression.Call(typeof(Console).GetMethod("WriteLine", new[] { typeof(string) }), Expression.Constant(name + " called"));
        if (invoke.ReturnType != typeof(void))
            body = Expression.Block(body, Expression.Default(invoke.ReturnType));
        return Expression.Lambda(type, body, parameters).Compile();
    }

    private static void Print(object result)
    {
        // Collections print one item per line. Strings and dictionaries are enumerable too, but
        // they print as one value.
        if (result is IEnumerable items && !(result is string) && !(result is IDictionary))
            foreach (var item in items)
                Console.WriteLine(Format(item));
        else
            Console.WriteLine(Format(result));
    }

    public static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            // Order matters here: string, UnityEngine.Object and IDictionary are all enumerable,
            // so they are matched before IEnumerable. A Transform, for instance, prints its name
            // rather than its children.
            case string text:
                return text;
            case Object o:
                return o.name;
            case IDictionary map:
                return "{" + string.Join(", ", map.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(map[k]))) + "}";
            case IEnumerable items:
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            case ITuple tuple:
                return "(" + string.Join(", ", Enumerable.Range(0, tuple.Length).Select(i => Format(tuple[i]))) + ")";
        }
        var type = value.GetType();
        var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Primitives, enums, types with no public instance fields and types that declare their own
        // ToString() print through ToString in the invariant culture. Any other type lists its
        // public fields recursively; AudioManager.SfxReplacement, for example, prints as {keyword:
        // …, caption: …, clips: [names]}.
        if (type.IsPrimitive || type.IsEnum || fields.Length == 0 || type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == type)
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        return "{" + string.Join(", ", fields.Select(f => f.Name + ": " + Format(f.GetValue(value)))) + "}";
    }

    private static void Show(GameObject go, int depth)
    {
        // Indents two spaces per level. "(inactive)" reflects the object's own flag, not whether
        // its parents are active.
        var line = new StringBuilder(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)"));
        foreach (var c in go.GetComponents<Component>())
        {
            // Each check adds only a value that differs from the default: a non-zero position,
            // alpha below 1, a colour that is not white, a disabled behaviour, and so on. A
            // TMP_Text can add both its text and its colour.
            if (c is RectTransform rect && (rect.anchoredPosition.x != 0f || rect.anchoredPosition.y != 0f))
                line.Append(" pos " + rect.anchoredPosition);
            if (c is TMP_Text text)
                line.Append(" text " + JsonSerializer.Serialize(text.text, _text));
            if (c is TMP_InputField input)
                line.Append(" input \"" + input.text + "\"");
            if (c is Graphic graphic && graphic.color.a < 1f)
                line.Append($" alpha {graphic.color.a:0.###}");
            if (c is TMP_Text label && (label.color.r, label.color.g, label.color.b) != (1f, 1f, 1f))
                line.Append(" color " + label.color);
            if (c is RawImage image && image.texture is RenderTexture texture)
                line.Append($" texture {texture.name} " + (texture.drawnFrame < 0 ? "clear" : "frame " + texture.drawnFrame));
            if (c is Behaviour behaviour && !behaviour.enabled)
                line.Append($" {c.GetType().Name} disabled");
            if (c is MenuButton button && button.IsDisabled())
                line.Append(" button disabled");
            if (c is AudioSource audio && audio.isPlaying)
                line.Append($" playing {audio.clip.name}" + (audio.volume < 1f ? $" volume {audio.volume:0.##}" : ""));
            if (c is VideoPlayer video)
                line.Append(video.isPlaying ? $" video {System.IO.Path.GetFileName(video.url)} frame {video.frame}" : " video stopped");
            if (c is PostProcessVolume volume)
                foreach (var setting in volume.profile.settings)
                    line.Append($" {setting.GetType().Name}(" + string.Join(", ", setting.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(setting)))) + ")");
        }
        Console.WriteLine(line);
        // Iterating a Transform yields its direct children, inactive ones included, so the whole
        // subtree is printed depth first.
        foreach (Transform child in go.transform)
            Show(child.gameObject, depth + 1);
    }
}
