using System;
using UnityEngine;

// Starts the game at its main menu (or at the scene named as the argument) in the headless player,
// which reads typed commands.
Scenes.Register();
HeadlessPlayer.Run(Console.In, Console.Out, args.Length > 0 ? args[0] : null);
