// Stand-in for the UnityEngine engine: Application.version and Debug logging to the console.
using System;
using System.Reflection;

namespace UnityEngine;

public static class Application
{
    public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "0.0.0";
}

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine($"[Log] {message}");

    public static void LogWarning(object message) => Console.Out.WriteLine($"[Warning] {message}");

    public static void LogError(object message) => Console.Error.WriteLine($"[Error] {message}");
}
