/*
 * Produces a fresh random GUID string from System.Guid.NewGuid.
 */
using System;

internal class GUIDFactory
{
    public static string GetGUID()
    {
        return Guid.NewGuid().ToString();
    }
}
