/*
 * The start: builds the game's scenes as the Unity player would and hands the user's actions, one a
 * line of standard input, to the scripts. "wait S" runs S seconds of frames; a path from a
 * GameObject's name, a script in the scene or a type's static members, through fields, properties
 * and [i] indexes, prints its value; a path that ends in a method, with at most one argument, calls
 * it as a button or toggle would and runs a frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>
    /// Carries out one line and returns what it resolved to, or null when it could not.
    /// </summary>
    public static object Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        try
        {
            if (words[0] == "wait")
            {
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return Time.time;
            }
            object value = Resolve(words[0], words.Length > 1 ? words[1] : null);
            Console.WriteLine(Show(value));
            return value;
        }
        catch (Exception e)
        {
            Console.WriteLine("Can't resolve '" + line + "': " + (e.InnerException ?? e).Message);
            return null;
        }
    }

    static object Resolve(string path, string argument)
    {
        string[] steps = path.Split('.');
        Match head = Regex.Match(steps[0], @"^(\w+)(?:\[(\d+)\])?$");
        UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Object), true);
        object target = all.FirstOrDefault(o => o is Component && o.GetType().Name == head.Groups[1].Value)
            ?? all.FirstOrDefault(o => o is GameObject && o.name == head.Groups[1].Value);
        Type type = target?.GetType() ?? typeof(LobbyManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == head.Groups[1].Value)
            ?? throw new ArgumentException("no object, script or type is named " + head.Groups[1].Value);
        target = Index(target, head);
        for (int i = 1; i < steps.Length; i++)
        {
            Match step = Regex.Match(steps[i], @"^(\w+)(?:\[(\d+)\])?$");
            string name = step.Groups[1].Value;
            FieldInfo field = type.GetField(name, members);
            PropertyInfo property = type.GetProperty(name, members, null, null, Type.EmptyTypes, null);
            if (field != null) target = field.GetValue(target);
            else if (property != null) target = property.GetValue(target);
            else if (i == steps.Length - 1) return Call(target, type, name, argument);
            else throw new MissingMemberException(type.Name, name);
            target = Index(target, step);
            type = target?.GetType() ?? throw new NullReferenceException(steps[i] + " is null");
        }
        return target;
    }

    static object Index(object target, Match step)
    {
        return step.Groups[2].Success ? ((IList)target)[int.Parse(step.Groups[2].Value)] : target;
    }

    /// <summary>
    /// Calls the method of that name that takes the argument, converted to its parameter's type,
    /// then runs a frame; a method that returns nothing gives "done".
    /// </summary>
    static object Call(object target, Type type, string name, string argument)
    {
        int count = argument == null ? 0 : 1;
        MethodInfo method = type.GetMethods(members).FirstOrDefault(m => m.Name == name && !m.ContainsGenericParameters
            && m.GetParameters().Length >= count && m.GetParameters().Skip(count).All(p => p.IsOptional))
            ?? throw new MissingMemberException(type.Name, name);
        object[] args = method.GetParameters().Select((p, i) => i < count
            ? (p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, argument) : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture))
            : p.DefaultValue).ToArray();
        object result = method.Invoke(target, args);
        Host.Frame();
        return method.ReturnType == typeof(void) ? "done" : result;
    }

    static string Show(object value)
    {
        if (value is IEnumerable list && !(value is string)) return string.Join(", ", list.Cast<object>().Select(Show));
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
