using UnityEngine;

namespace Assets.Scripts.UI
{
	/// <summary>
	/// Writes the game's diagnostic lines (network world sync) to the console.
	/// </summary>
	public class ConsoleLogger
	{
		private static ConsoleLogger _instance;

		public static ConsoleLogger Instance
		{
			get { return _instance ?? (_instance = new ConsoleLogger()); }
		}

		public void ShowLogText(string text)
		{
			Debug.Log(text);
		}
	}
}
