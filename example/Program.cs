using System;
using System.Globalization;
using UnityEngine;

/// <summary>Reads one host command a line from standard input until it ends.</summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            host.Execute(line);
        }
        Console.WriteLine("exceptions caught: " + Engine.ExceptionCount);
    }
}
