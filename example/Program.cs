using System;
using UnityEngine;

// dotnet run --project example [Scene]: starts the scene (Story by default) and reads commands, one a line.
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Story", false);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line))
            {
                break;
            }
        }
        PlayerPrefs.Save();
    }
}
