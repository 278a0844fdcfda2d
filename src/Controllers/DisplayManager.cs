using System.Collections.Generic;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Creates the views (panels) under the scene's NGUI root, one instance per view name.
    /// </summary>
    public class DisplayManager
    {
        public UIRoot UIRoot { get; private set; }

        private readonly Dictionary<string, UIView> _views = new Dictionary<string, UIView>();

        public void Init()
        {
            UIRoot = UIRoot.list[0];
        }

        /// <summary>
        /// Returns the view of this name, creating it from its prefab when it does not exist yet
        /// (or was destroyed). The view's own Show is not called: most views need Init first.
        /// </summary>
        public UIView ShowView(string viewName, Dictionary<string, object> showParams = null)
        {
            UIView view;
            if (!_views.TryGetValue(viewName, out view) || view == null)
            {
                view = GameResourcesManager.AddChildFromReference(UIRoot.gameObject, viewName).GetComponent<UIView>();
                _views[viewName] = view;
            }

            return view;
        }
    }
}
