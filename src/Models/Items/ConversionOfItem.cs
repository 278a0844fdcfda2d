using System.Collections.Generic;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// What an item turns into in a converter of ConverterType: item names with counts.
	/// </summary>
	public class ConversionOfItem
	{
		public string ConverterType;
		public Dictionary<string, int> ConvertResult;
	}
}
