/*
 * Names a weapon category; None is the enum's default zero value.
 */
namespace Assets.Scripts.Models.Items
{
	public enum WeaponCategory
	{
		None,
		Pistol,
		Rifle
	}
}
