/*
 * Stands in for the Android package manager query: an app counts as installed when the environment
 * variable INSTALLED_APPS, a comma-separated list of package names, holds it.
 */
using System;
using System.Linq;

public static class CheckAppInstalled
{
    public static bool IsAppInstalled(string packageName)
    {
        string apps = Environment.GetEnvironmentVariable("INSTALLED_APPS") ?? "";
        return apps.Split(',').Select(a => a.Trim()).Contains(packageName);
    }
}
