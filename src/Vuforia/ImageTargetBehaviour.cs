/*
 * Concrete Vuforia behaviour that inherits everything from ImageTargetAbstractBehaviour unchanged.
 */
using UnityEngine;

namespace Vuforia
{
	public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
	{

	}
}
