/*
 * Concrete Vuforia behaviour that inherits everything from HideExcessAreaAbstractBehaviour
 * unchanged.
 */
using UnityEngine;

namespace Vuforia
{
	public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
	{

	}
}
