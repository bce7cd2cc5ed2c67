/*
 * Concrete Vuforia behaviour that inherits everything from CylinderTargetAbstractBehaviour
 * unchanged.
 */
using UnityEngine;

namespace Vuforia
{
	public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
	{
	}
}
