// Starts the game and plays it on commands typed one a line; see README.md.
using System;

var scene = new Example.Scene();
Console.WriteLine(Example.Scene.Commands);
Console.WriteLine(scene.Run("wait 1"));
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Run(line));
