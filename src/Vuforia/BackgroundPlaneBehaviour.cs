/*
 * Concrete Vuforia behaviour that inherits everything from BackgroundPlaneAbstractBehaviour
 * unchanged.
 */
using UnityEngine;

namespace Vuforia
{
	public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
	{

	}
}
