using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Reference texts (item definitions, initial data, prefab paths...) by file name.
    /// </summary>
    public class ReferencesManager
    {
        private const string ReferencesFolder = "References";

        public Dictionary<string, string> References { get; private set; }

        public void Init()
        {
            References = new Dictionary<string, string>();
            foreach (var textAsset in Resources.LoadAll<TextAsset>(ReferencesFolder))
            {
                References[textAsset.name] = textAsset.text;
            }
        }
    }
}
