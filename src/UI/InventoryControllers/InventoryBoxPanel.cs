namespace Assets.Scripts.UI.InventoryControllers
{
	// Panel beside the player inventory showing the inventory of an opened box.
	public class InventoryBoxPanel : InventoryPanel
	{
		/// <summary>
		/// The main panel inits this panel again for every box it opens, so the slots of the last
		/// box are taken out of the grid before the new ones are made.
		/// </summary>
		protected override void InitSlots()
		{
			if (Slots != null)
			{
				foreach (var slot in Slots)
				{
					slot.transform.parent = null;
					Destroy(slot.gameObject);
				}
			}

			base.InitSlots();
		}
	}
}
