using UnityEngine;

namespace Assets.Scripts.UI
{
	public static class GameHelper
	{
		/// <summary>
		/// Sets the sprite's height; a width of 0 keeps the sprite's aspect ratio.
		/// </summary>
		public static void SetSpriteSizeByHeight(UISprite sprite, int height, int width)
		{
			if (width == 0)
			{
				width = Mathf.RoundToInt((float)sprite.width * height / sprite.height);
			}

			sprite.height = height;
			sprite.width = width;
		}
	}
}
