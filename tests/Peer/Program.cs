// A second player's process for the LAN test: the tests' assembly beside it runs that player's game (Tests.SecondPlayer).
using System;
using System.IO;
using System.Reflection;

static class Program
{
    static int Main(string[] args)
    {
        Assembly tests = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll"));
        return (int)tests.GetType("Tests.SecondPlayer").GetMethod("Run").Invoke(null, new object[] { args });
    }
}
