namespace Assets.Scripts.UI.HUD
{
	/// <summary>
	/// Filled sprite with an optional caption; setting a fill amount shows the bar again.
	/// </summary>
	public class UiProgressBarController : UiBaseWidget
	{
		public UISprite FillSprite;
		public UILabel TextLabel;

		public void SetFillAmount(float fillAmount)
		{
			Enable();
			FillSprite.fillAmount = fillAmount;
		}

		public void SetFillAmount(float fillAmount, string textToShow)
		{
			SetFillAmount(fillAmount);
			TextLabel.text = textToShow;
		}
	}
}
