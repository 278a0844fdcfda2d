using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game as Unity would load its level scene, then runs the player loop for the
    /// seconds given on the command line (10 by default).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
            var gameManager = LevelScene.Load();
            Host.Run(seconds);
            var player = gameManager.LevelManager.Player;
            Console.WriteLine("Level loaded: player at " + player.transform.position + ", day " +
                              gameManager.LevelManager.WorldController.GameTimeController.GetCurrentGameDay() +
                              ", " + Host.Errors.Count + " errors after " + seconds + " s");
            return Host.Errors.Count == 0 ? 0 : 1;
        }
    }
}
