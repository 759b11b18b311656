using System;
using UnityEngine;

// dotnet run --project example [-- PREFS_FILE]: one button press a line, as "OBJECT METHOD [ARG]" or "OBJECT drag VALUE".
PlayerPrefs.Load(args.Length > 0 ? args[0] : null);
Host.start();
Console.WriteLine(Host.screen());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line);
    Host.press(line);
    Console.WriteLine(Host.screen());
}
