using System;

// The start: builds the game scene (or, with "deneme", deneme's test scene) and runs the host's
// commands from standard input, one a line.
if (args.Length > 0 && args[0] == "deneme")
    Host.BuildDeneme();
else
    Host.BuildGame();

string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Execute(line);
}
