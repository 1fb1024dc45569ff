// The start: builds the scene, then passes on one command a line from standard input.
using System;

Scene scene = new Scene();
string line;
while (!scene.quit && (line = Console.ReadLine()) != null)
{
    scene.Run(line);
}
