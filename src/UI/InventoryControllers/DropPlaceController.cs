namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Controllers.World.Base;
	using Assets.Scripts.Models.FactoryManager;
	using Assets.Scripts.Models.Items;
	using UnityEngine;

	// Drop area of the inventory panel: a slot dropped here puts its items into the world in
	// front of the player.
	public class DropPlaceController : MonoBehaviour
	{
		// Distance in front of the player where dropped items appear.
		private const float DROP_DISTANCE = 1.5f;

		private GameManager _gameManager;

		public void Init(GameManager gameManager)
		{
			_gameManager = gameManager;
		}

		public void CreateWorldObject(ItemHolder itemHolder)
		{
			var playerTransform = _gameManager.LevelManager.Player.transform;
			var position = playerTransform.position + playerTransform.forward * DROP_DISTANCE;
			_gameManager.LevelManager.WorldObjectsCreator.CreateWorldItem(itemHolder, position, Vector3.zero);
		}

		/// <summary>
		/// Drops every ingredient of the item's recipe, one world item per ingredient.
		/// </summary>
		public void CreateWorldObjectsFromRecipe(ItemBase item)
		{
			foreach (var ingredient in item.Recipe)
			{
				CreateWorldObject(ItemHolderFactory.GetItem(ingredient.Key, ingredient.Value));
			}
		}

		// NGUI callback: a slot was dropped here.
		private void OnDrop(GameObject go)
		{
			var slot = go.GetComponent<InventorySlotController>();
			if (slot == null || slot.ItemHolder == null)
			{
				return;
			}

			var itemHolder = slot.ItemHolder;
			slot.Inventory.Remove(itemHolder);
			slot.ItemHolder = null;
			slot.UpdateView();

			CreateWorldObject(itemHolder);
		}
	}
}
