/*
 * Stand-ins for the third-party assets that the game's scripts name: the Invector third-person
 * controller, the bl minimap item, and the EasyMobile and DG.Tweening namespaces, which the
 * scripts name in using lines but call nothing from.
 */
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		public bool isSprinting;
		public void Sprint (bool value) { isSprinting = value; }
	}
}

public class bl_MiniMapItem : MonoBehaviour
{
	public bool iconDestroyed;
	public void DestroyItem (bool inmediate) { iconDestroyed = true; }
}

namespace EasyMobile
{
	static class StandIn { }
}

namespace DG.Tweening
{
	static class StandIn { }
}
