/*
 * Wraps one scene object so that its own active flag, not its state in the hierarchy, is read and
 * set through a property.
 */
using UnityEngine;
using UnityEngine.UI;


namespace PrefabEvolution
{
	public class GameObjectWrapper
	{
		public GameObject target;

        public GameObjectWrapper(GameObject target)
        {
            this.target = target;
        }

        public bool m_IsActive 
		{
			get { return target.activeSelf;	}
			set { target.SetActive(value); }
		}
	}
}
