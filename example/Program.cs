// Starts the game as the player would (platform from the first argument), then runs the commands read from standard input.
using System;
using UnityEngine;

RuntimePlatform platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.WindowsEditor;
Console.Write(Host.Start(platform));
string line;
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
    Console.Write(Host.Run(line));
}
