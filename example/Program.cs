using System;
using UnityEngine;

// Starts the game at its main menu in the headless player, which reads typed commands.
Scenes.Register();
HeadlessPlayer.Run(Console.In, Console.Out);
