using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A placed object the player can use with the use button.
    /// </summary>
    public interface IBaseInteractive
    {
        int GlobalId { get; set; }

        GameObject MainGameObject { get; }

        bool Use(PlayerViewController player);
    }
}
